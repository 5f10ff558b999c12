/*
 * Builds download packages by staging files in Documents\GenRmsPro\BIN\, writing MakeFile.ini
 * there and running MakeDownloadFile.exe from the executable's folder with that folder as working
 * directory. A package counts as built only when ACE.BIN appears; it is then moved to
 * Documents\GenRmsPro\ under a name taken from the source file. Every builder uses and then
 * deletes the same staging folder, so builds must not overlap. SelectBinFile and BinFileCopy only
 * map or copy finished .BIN files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Diagnostics;
using Microsoft.Win32;

using System.Security.Cryptography;

namespace ImagePack
{
   /// <summary>
   /// Builds download packages by staging files in Documents\BravoVia\BIN, listing them in
   /// MakeFile.ini and running MakeDownloadFile.exe from the program's folder. The packer's ACE.BIN
   /// is moved up into BravoVia and the staging folder is deleted; all builders share that folder.
   /// </summary>
   public class MakeBinfile
   {
      /// <summary>
      /// Packs one .Dat or .Rcb list into GenRmsPro\&lt;name&gt;.BIN. filename is that path on
      /// success, and null on cancel or when the packer leaves no ACE.BIN.
      /// </summary>
      public void MakeExtraBin(out string filename)
      {
         string sourceFile_;
         // Folder of the running executable with a trailing backslash; the packer is started from
         // here.
         String MyPath_ = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\";
         // Output folder with a trailing backslash; it is also where the file dialog opens.
         String DirPath_ = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GenRmsPro\";

         OpenFileDialog openFileDialog1 = new OpenFileDialog();
         openFileDialog1.InitialDirectory = DirPath_;
         openFileDialog1.DefaultExt = ".Dat";
         openFileDialog1.Filter = "Bin List documents (.Dat)|*.Dat|PelveTix Bin List documents (.Rcb)|*.Rcb";

         // ShowDialog returns a nullable bool, and only true means a file was chosen; false or
         // null returns filename null before anything is staged.
         Nullable<bool> result_ = openFileDialog1.ShowDialog();
         if (result_ == true) {
            sourceFile_ = openFileDialog1.FileName;
         } else {
            filename = null;
            return;
         }

         bool boEncrypt = false;

         // Only an exact, case-sensitive ".Rcb" ending picks the CdlsBin.Dat entry, so "shop.rcb"
         // is staged as ExtraBin.Dat.
         if (sourceFile_.Substring(sourceFile_.Length - 4, 4) == ".Rcb") {
            boEncrypt = true;
         }

         // Staging folder shared with the other builders. Runs that reach their end delete it, so
         // any leftover files from an earlier run are wiped with it.
         String WorkingDir_ = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GenRmsPro\BIN\";
         if (!Directory.Exists(WorkingDir_)) {
            Directory.CreateDirectory(WorkingDir_);
         }

         // Named after the source, e.g. "Shop.Rcb" gives "BravoVia\Shop.BIN". Deleting an old copy
         // first keeps File.Move below from throwing on an existing target.
         String BinFileFullName_ = DirPath_ + System.IO.Path.GetFileNameWithoutExtension(sourceFile_) + ".BIN";
         if (File.Exists(BinFileFullName_))
            File.Delete(BinFileFullName_);

         // MakeFile.ini tells the packer which entries to pack. Here it gets one line naming the
         // list under Data\, while the file itself is staged at the top of the working folder
         // under that same file name.
         String tempMakeFileFullName_ = WorkingDir_ + string.Format(@"MakeFile.ini");
         StreamWriter sw_ = new StreamWriter(tempMakeFileFullName_);
         if (boEncrypt) {
            sw_.WriteLine(@"Data\CdlsBin.Dat");
         } else {
            sw_.WriteLine(@"Data\ExtraBin.Dat");
         }
         sw_.Close();

         if (boEncrypt) {
            // The copy overwrites a leftover file, and clearing its attributes lets the recursive
            // Directory.Delete at the end remove a copy of a read-only source.
            File.Copy(sourceFile_, WorkingDir_ + "CdlsBin.Dat", true);
            File.SetAttributes(WorkingDir_ + "CdlsBin.Dat", FileAttributes.Normal);
         } else {
            File.Copy(sourceFile_, WorkingDir_ + "ExtraBin.Dat", true);
            File.SetAttributes(WorkingDir_ + "ExtraBin.Dat", FileAttributes.Normal);
         }

         // The packer reads MakeFile.ini from its working directory and is expected to leave
         // ACE.BIN there.
         Process p_ = new Process();
         p_.StartInfo.FileName = MyPath_ + @"MakeDownloadFile.exe";
         p_.StartInfo.WorkingDirectory = WorkingDir_;
         p_.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
         p_.Start();

         // Polls in 500 ms steps until the packer exits, so the calling thread is blocked for the
         // whole pack.
         while (!p_.HasExited) {
            p_.WaitForExit(500);
         }
         // ACE.BIN existing is the only success test; the exit code is not read. The staging
         // folder is removed on both branches.
         if (System.IO.File.Exists(WorkingDir_ + "ACE.BIN")) {
            System.IO.File.Move(WorkingDir_ + "ACE.BIN", BinFileFullName_);
            Directory.Delete(WorkingDir_, true);
            filename = BinFileFullName_;
            return;
         } else {
            Directory.Delete(WorkingDir_, true);
            filename = null;
            return;
         }
      }


      /// <summary>
      /// Same packing as MakeImageBin, but for a list path given by the caller and with no dialog.
      /// It returns false only for a read-only output or a caught exception. A missing image or a
      /// packer that writes no ACE.BIN still returns true with model -1 and filename null, so
      /// callers must test filename, not the result.
      /// </summary>
      public bool MakeImageBinList(out int model, out string filename, out string lstFilename, string listFilePath)
      {
         StreamReader sr_ = null;
         StreamWriter sw_ = null;
         try {
            // Early defaults keep the out values assigned on the read-only return, which sets only
            // model and filename.
            filename = "";
            lstFilename = "";
            bool boSuccess_ = true;
            string filemessage_ = "";
            // -1 means no MACHINETYPE line was read; when several appear, the last one wins.
            int Model_ = -1;
            string BrdName_ = "";

            string sourceFile_;
            String MyPath_ = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\";
            String DirPath_ = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GenRmsPro\";

            sourceFile_ = listFilePath;

            // The list's own name, e.g. "Menu.Lst", is returned even when no package is built;
            // only the catch clears it.
            lstFilename = System.IO.Path.GetFileName(sourceFile_);

            // CreateDirectory also creates GenRmsPro itself when it is missing.
            String WorkingDir_ = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GenRmsPro\BIN\";
            if (!Directory.Exists(WorkingDir_)) {
               Directory.CreateDirectory(WorkingDir_);
            }

            // "Menu.Lst" gives "BravoVia\ACE_Menu.BIN".
            String BinFileFullName_ = DirPath_ + "ACE_" + System.IO.Path.GetFileNameWithoutExtension(sourceFile_) + ".BIN";
            if (File.Exists(BinFileFullName_)) {
               FileInfo fi = new FileInfo(BinFileFullName_);
               // A read-only output can't be replaced, so the build stops before any list line is
               // read. The staging folder just ensured above is removed again.
               if (fi.IsReadOnly) {
                  MessageBox.Show(BinFileFullName_ + " file attribute is readonly", "confirm");
                  model = -1;
                  filename = null;
                  Directory.Delete(WorkingDir_, true);
                  return false;
               } else {
                  File.Delete(BinFileFullName_);
               }
            }

            String tempMakeFileFullName_ = WorkingDir_ + string.Format(@"MakeFile.ini");
            // Both streams are declared before the try so the catch can close whichever was
            // opened.
            sr_ = new StreamReader(sourceFile_);
            sw_ = new StreamWriter(tempMakeFileFullName_);

            String ext_ = ".jpg";
            // Each line is KEY=path. A line that doesn't split into exactly two parts on '=' is
            // skipped, so a path containing '=' drops its entry. Example: "CENTER1=C:\img\a.PNG"
            // stages a.PNG as Center1.png.
            String line_ = sr_.ReadLine();
            while (line_ != null) {
               String targetPicName_ = "";
               String[] tempString_  = Regex.Split(line_, "=");
               if (tempString_.Length == 2) {
                  // A key starting with '#' marks a comment. The test runs before tabs are
                  // stripped, so a tab before '#' makes the line a normal, unmatched key.
                  if ((tempString_[0].Length > 0) && (tempString_[0].Substring(0, 1) == "#")) {
                     line_ = sr_.ReadLine();
                     continue;
                  }
                  tempString_[0] = tempString_[0].Replace("\t", string.Empty);
                  tempString_[1] = tempString_[1].Replace("\t", string.Empty);
                  String sourcePicName_ = tempString_[1];
                  // Targets keep the source's extension in lower case.
                  ext_ = System.IO.Path.GetExtension(sourcePicName_).ToLower();

                  #region BRANDNAME added
                  // Unlike MakeImageBin, an empty BRANDNAME value still writes BRANDINFO.ini here,
                  // holding CONFIG,BRANDNAME= with nothing after it.
                  if (tempString_[0].CompareTo("BRANDNAME") == 0) {

                     BrdName_ = tempString_[1];
                     if (BrdName_ != null) {
                        targetPicName_ = string.Format("BRANDINFO.ini");
                        String tempMakeIniFileName_ = WorkingDir_ + targetPicName_;

                        StreamWriter sw2_ = new StreamWriter(tempMakeIniFileName_);
                        sw2_.WriteLine(@"CONFIG,BRANDNAME=" + BrdName_);
                        sw2_.Close();

                        // The ini is listed under the same package folder as the images.
                        sw_.WriteLine(@"Common\Img4SCR\" + targetPicName_);

                        line_ = sr_.ReadLine();
                        continue;
                     }
                  }
                  #endregion BRANDNAME added

                  if (tempString_[0].CompareTo("MACHINETYPE") == 0) {
                     // Convert.ToInt32 throws on a non-numeric value; here the outer catch closes
                     // the list and MakeFile.ini and returns false with model 0.
                     Model_ = Convert.ToInt32(tempString_[1]);
                  } else if (tempString_[0].CompareTo("CENTER0") == 0) {
                     // Each known key maps to a fixed base name plus the source extension. Keys
                     // match exactly and case-sensitively, and an unknown key leaves
                     // targetPicName_ empty so the line is ignored.
                     targetPicName_ = string.Format(@"Center0" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER10") == 0) {
                     targetPicName_ = string.Format(@"Center10" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER0_S") == 0) {
                     targetPicName_ = string.Format(@"Center0_S" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER1") == 0) {
                     targetPicName_ = string.Format(@"Center1" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER2") == 0) {
                     targetPicName_ = string.Format(@"Center2" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER3") == 0) {
                     targetPicName_ = string.Format(@"Center3" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER4") == 0) {
                     targetPicName_ = string.Format(@"Center4" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER5") == 0) {
                     targetPicName_ = string.Format(@"Center5" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER6") == 0) {
                     targetPicName_ = string.Format(@"Center6" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER7") == 0) {
                     targetPicName_ = string.Format(@"Center7" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER8") == 0) {
                     targetPicName_ = string.Format(@"Center8" + ext_);
                  } else if (tempString_[0].CompareTo("LOGOIMG") == 0) {
                     targetPicName_ = string.Format(@"LogoImg" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER0_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center0_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER10_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center10_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER0_S_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center0_S_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER1_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center1_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER2_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center2_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER3_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center3_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER4_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center4_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER5_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center5_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER6_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center6_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER7_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center7_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("CENTER8_BRD") == 0) {
                     targetPicName_ = string.Format(@"Center8_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("TRANSACTION_BRD") == 0) {
                     targetPicName_ = string.Format(@"scrImg_Transaction_Brd" + ext_);
                  } else if (tempString_[0].CompareTo("THANKYOU_BRD") == 0) {
                     targetPicName_ = string.Format(@"scrImg_Thankyou_Brd" + ext_);
                  }
                  // Every mapped name is at least seven characters, so this only filters out
                  // unmapped keys and MACHINETYPE.
                  if (targetPicName_.Length > 4) {
                     try {
                        // The copy overwrites, so a repeated key stages its last file while
                        // MakeFile.ini lists that name once per occurrence.
                        File.Copy(sourcePicName_, WorkingDir_ + targetPicName_, true);
                        sw_.WriteLine(@"Common\Img4SCR\" + targetPicName_);

                        FileInfo fileInfo = new FileInfo(WorkingDir_ + targetPicName_);

                        // cancel readonly attribute
                        if (fileInfo.IsReadOnly) {
                           fileInfo.Attributes = FileAttributes.Normal;
                           fileInfo.IsReadOnly = false;
                        }
                     } catch (System.IO.IOException) {
                        boSuccess_ = false;
                        filemessage_ = filemessage_ + System.IO.Path.GetFileName(sourcePicName_) + "\n";
                        line_ = sr_.ReadLine();
                        continue;
                     }
                  }
               }
               line_ = sr_.ReadLine();
            }
            sr_.Close();
            sw_.Close();

            // The packer runs only when every listed image was staged.
            if (boSuccess_) {
               Process p_ = new Process();
               p_.StartInfo.FileName = MyPath_ + @"MakeDownloadFile.exe";
               p_.StartInfo.WorkingDirectory = WorkingDir_;
               p_.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
               p_.Start();

               while (!p_.HasExited) {
                  p_.WaitForExit(500);
               }
               if (System.IO.File.Exists(WorkingDir_ + "ACE.BIN")) {
                  System.IO.File.Move(WorkingDir_ + "ACE.BIN", BinFileFullName_);

                  //  READ ONLY ATTRIBTUE MADE TO ACTIVE  
                  DirectoryInfo di = new System.IO.DirectoryInfo(WorkingDir_);
                  // Staged files are made writable first, because the recursive delete fails on
                  // read-only files.
                  FileInfo[] files = di.GetFiles();

                  foreach (FileInfo file in files) {
                     file.Attributes = FileAttributes.Archive;
                     file.IsReadOnly = false;
                  }

                  Directory.Delete(WorkingDir_, true);
                  model = Model_;
                  filename = BinFileFullName_;
                  return true;
               }
            } else {
               filemessage_ += "\nTarget image not found.\nPlease check your images.";

               MessageBox.Show(filemessage_);
            }

            {
               //  READ ONLY ATTRIBTUE MADE TO ACTIVE  
               DirectoryInfo di = new System.IO.DirectoryInfo(WorkingDir_);
               // Reached after a failed copy or when no ACE.BIN appeared; the same attribute reset
               // lets the folder be deleted.
               FileInfo[] files = di.GetFiles();

               foreach (FileInfo file in files) {
                  file.Attributes = FileAttributes.Archive;
                  file.IsReadOnly = false;
               }

               Directory.Delete(WorkingDir_, true);
            }
            model = -1;
            filename = null;
            return true;
         } catch (Exception e) {
            if (sr_ != null)
               sr_.Close();
            if (sw_ != null)
               sw_.Close();
            // The catch reports the exception and returns false with model 0, not -1, and clears
            // both names. The staging folder is left in place.
            model = 0;
            filename = "";
            lstFilename = "";
            MessageBox.Show(e.ToString());
            return false;
         }
      }


      #region MakeImageBin
      /// <summary>
      /// Asks for a .Lst file and builds ACE_&lt;name&gt;.BIN. On cancel model is -1 and filename
      /// stays "".
      /// </summary>
      public void MakeImageBin(out int model, out string filename, out string lstFilename)
      {
         // These defaults are what the cancel return leaves behind. Other outcomes set filename to
         // the output path or null.
         filename = "";
         lstFilename = "";
         bool boSuccess_ = true;
         string filemessage_ = "";
         int Model_ = -1;
         string BrdName_ = "";

         string sourceFile_;
         String MyPath_ = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\";
         String DirPath_ = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GenRmsPro\";

         OpenFileDialog openFileDialog1 = new OpenFileDialog();
         openFileDialog1.InitialDirectory = DirPath_;
         openFileDialog1.DefaultExt = ".Lst";
         openFileDialog1.Filter = "Image Download List documents (.Lst)|*.Lst";

         Nullable<bool> result_ = openFileDialog1.ShowDialog();

         if (result_ == true) {
            sourceFile_ = openFileDialog1.FileName;
         } else {
            model = -1;
            return;
         }

         lstFilename = System.IO.Path.GetFileName(sourceFile_);


         String WorkingDir_ = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GenRmsPro\BIN\";
         if (!Directory.Exists(WorkingDir_)) {
            Directory.CreateDirectory(WorkingDir_);
         }

         // "Menu.Lst" gives "GenRmsPro\ACE_Menu.BIN". An existing output is deleted without the
         // read-only check MakeImageBinList makes, and this method has no catch, so any exception
         // from here on goes to the caller.
         String BinFileFullName_ = DirPath_ + "ACE_" + System.IO.Path.GetFileNameWithoutExtension(sourceFile_) + ".BIN";
         if (File.Exists(BinFileFullName_))
            File.Delete(BinFileFullName_);

         String tempMakeFileFullName_ = WorkingDir_ + string.Format(@"MakeFile.ini");
         StreamReader sr_ = new StreamReader(sourceFile_);
         StreamWriter sw_ = new StreamWriter(tempMakeFileFullName_);

         String ext_ = ".jpg";
         String line_ = sr_.ReadLine();
         while (line_ != null) {
            String targetPicName_ = "";
            String[] tempString_ = Regex.Split(line_, "=");
            // Same KEY=path format and '#' comment rule as MakeImageBinList.
            if (tempString_.Length == 2) {
               if ((tempString_[0].Length > 0) && (tempString_[0].Substring(0, 1) == "#")) {
                  line_ = sr_.ReadLine();
                  continue;
               }
               tempString_[0] = tempString_[0].Replace("\t", string.Empty);
               tempString_[1] = tempString_[1].Replace("\t", string.Empty);
               String sourcePicName_ = tempString_[1];
               ext_ = System.IO.Path.GetExtension(sourcePicName_).ToLower();

               System.Console.WriteLine("sourceFile : " + sourcePicName_);

               if (tempString_[0].CompareTo("BRANDNAME") == 0) {
                  BrdName_ = tempString_[1];
                  // An empty value writes no BRANDINFO.ini; the line then falls through with no
                  // target and is ignored.
                  if (!string.IsNullOrEmpty(BrdName_)) {
                     targetPicName_ = string.Format(@"BRANDINFO.ini");
                     String tempMakeIniFileName_ = WorkingDir_ + targetPicName_;

                     StreamWriter sw2_ = new StreamWriter(tempMakeIniFileName_);
                     sw2_.WriteLine(@"CONFIG,BRANDNAME=" + BrdName_);
                     sw2_.Close();

                     sw_.WriteLine(@"Common\Img4SCR\" + targetPicName_);

                     line_ = sr_.ReadLine();
                     continue;
                  }
               } else if (tempString_[0].CompareTo("MACHINETYPE") == 0) {
                  // A non-numeric value throws out of the method, leaving both streams and the
                  // staging folder open.
                  Model_ = Convert.ToInt32(tempString_[1]);
               } else if (tempString_[0].CompareTo("CENTER0") == 0) {
                  targetPicName_ = string.Format(@"Center0" + ext_);
               } else if (tempString_[0].CompareTo("CENTER10") == 0) {
                  targetPicName_ = string.Format(@"Center10" + ext_);
               } else if (tempString_[0].CompareTo("CENTER0_S") == 0) {
                  targetPicName_ = string.Format(@"Center0_S" + ext_);
               } else if (tempString_[0].CompareTo("CENTER1") == 0) {
                  targetPicName_ = string.Format(@"Center1" + ext_);
               } else if (tempString_[0].CompareTo("CENTER2") == 0) {
                  targetPicName_ = string.Format(@"Center2" + ext_);
               } else if (tempString_[0].CompareTo("CENTER3") == 0) {
                  targetPicName_ = string.Format(@"Center3" + ext_);
               } else if (tempString_[0].CompareTo("CENTER4") == 0) {
                  targetPicName_ = string.Format(@"Center4" + ext_);
               } else if (tempString_[0].CompareTo("CENTER5") == 0) {
                  targetPicName_ = string.Format(@"Center5" + ext_);
               } else if (tempString_[0].CompareTo("CENTER6") == 0) {
                  targetPicName_ = string.Format(@"Center6" + ext_);
               } else if (tempString_[0].CompareTo("CENTER7") == 0) {
                  targetPicName_ = string.Format(@"Center7" + ext_);
               } else if (tempString_[0].CompareTo("CENTER8") == 0) {
                  targetPicName_ = string.Format(@"Center8" + ext_);
               } else if (tempString_[0].CompareTo("LOGOIMG") == 0) {
                  targetPicName_ = string.Format(@"LogoImg" + ext_);
               } else if (tempString_[0].CompareTo("CENTER0_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center0_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER10_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center10_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER0_S_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center0_S_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER1_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center1_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER2_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center2_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER3_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center3_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER4_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center4_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER5_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center5_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER6_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center6_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER7_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center7_Brd" + ext_);
               } else if (tempString_[0].CompareTo("CENTER8_BRD") == 0) {
                  targetPicName_ = string.Format(@"Center8_Brd" + ext_);
               } else if (tempString_[0].CompareTo("TRANSACTION_BRD") == 0) {
                  targetPicName_ = string.Format(@"scrImg_Transaction_Brd" + ext_);
               } else if (tempString_[0].CompareTo("THANKYOU_BRD") == 0) {
                  targetPicName_ = string.Format(@"scrImg_Thankyou_Brd" + ext_);
               }
               if (targetPicName_.Length > 4) {
                  try {
                     File.Copy(sourcePicName_, WorkingDir_ + targetPicName_, true);
                     // Attributes are cleared right after the copy so the final recursive delete
                     // can remove a copy of a read-only image.
                     File.SetAttributes(WorkingDir_ + targetPicName_, FileAttributes.Normal);
                     sw_.WriteLine(@"Common\Img4SCR\" + targetPicName_);
                  } catch (System.IO.IOException) {
                     boSuccess_ = false;
                     filemessage_ = filemessage_ + System.IO.Path.GetFileName(sourcePicName_) + "\n";
                     line_ = sr_.ReadLine();
                     continue;
                  }
               }
            }
            line_ = sr_.ReadLine();
         }
         sr_.Close();
         sw_.Close();

         // A failed copy skips the packer and shows the collected names.
         if (boSuccess_) {
            Process p_ = new Process();
            p_.StartInfo.FileName = MyPath_ + @"MakeDownloadFile.exe";
            p_.StartInfo.WorkingDirectory = WorkingDir_;
            p_.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            p_.Start();

            while (!p_.HasExited) {
               p_.WaitForExit(500);
            }
            // With no ACE.BIN, control falls to the cleanup below with model -1 and filename null.
            if (System.IO.File.Exists(WorkingDir_ + "ACE.BIN")) {
               System.IO.File.Move(WorkingDir_ + "ACE.BIN", BinFileFullName_);
               Directory.Delete(WorkingDir_, true);
               model = Model_;
               filename = BinFileFullName_;
               return;
            }
         } else {
            filemessage_ += "\nTarget image not found.\nPlease check your images.";
            MessageBox.Show(filemessage_);
         }
         // Reached after a failed copy or a missing ACE.BIN; the success path has already removed
         // the folder and returned.
         Directory.Delete(WorkingDir_, true);

         model = -1;
         filename = null;
      }
      #endregion

      /// <summary>
      /// Returns a path in BravoVia with the picked file's name, not the picked path; "D:\x\A.BIN"
      /// gives "BravoVia\A.BIN". Nothing is copied.
      /// </summary>
      public void SelectBinFile(out string filename){
         string sourceFile_;
         String DirPath_ = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GenRmsPro\";

         OpenFileDialog openFileDialog1 = new OpenFileDialog();
         openFileDialog1.InitialDirectory = DirPath_;
         openFileDialog1.DefaultExt = ".BIN";
         openFileDialog1.Filter = "Binary Files (.BIN)|*.BIN";

         Nullable<bool> result_ = openFileDialog1.ShowDialog();

         if(result_ == true){
            sourceFile_ = openFileDialog1.FileName;
         }else{
            filename = null;
            return;
         }
         FileInfo topFileInfo_ = new FileInfo(sourceFile_);
         // The path is returned whether or not a file of that name exists in GenRmsPro.
         filename = DirPath_ + topFileInfo_.Name;
         System.Console.WriteLine("filename  : " + filename);
      }

      /// <summary>
      /// The target is concatenated, so targetPath must end with a separator: "E:\" with "A.BIN"
      /// gives "E:\A.BIN". An existing file is overwritten.
      /// </summary>
      private void BinFileCopy(string binPath, string targetPath)
      {
          FileInfo topFileInfo_ = new FileInfo(binPath);
          string sourceFile_ = binPath;
          // FileInfo.Name drops the source folder, so only the bare file name is joined to
          // targetPath.
          string BinData_ = targetPath + topFileInfo_.Name;
          File.Copy(sourceFile_, BinData_, true);
      } 
   }
}
