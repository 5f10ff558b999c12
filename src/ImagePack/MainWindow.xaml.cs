/*
 * Edits an image download list for a chosen machine model, saves it as a text file of
 * tab-separated KEY = path lines, and hands that file to MakeBinfile, whose output file is then
 * copied to a folder or removable drive. Each image slot keeps three pieces of state in step: a
 * checkbox whose text holds the pixel size as "W x H", a preview image, and a path in imgList.
 * Open, load, reset and validation read and write all three together. The model combobox sets the
 * size limits and clears every slot, so a list must give MACHINETYPE before its image keys.
 * listFileOpen records whether the form still matches the saved list, and the one-step update uses
 * it to skip saving again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.IO;
using System.Text.RegularExpressions;
using System.IO.Compression;



namespace ImagePack
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Full path of the list file the form was last opened from or saved to; Reset empties it.
        /// SaveListFile offers its last path segment as the default save name, and
        /// ConvertImageUpLoad builds from it directly when listFileOpen is true.
        /// </summary>
        private string openFilename;
        /// <summary>
        /// True only while the form matches the list at openFilename. Opening or saving sets it,
        /// and every edit handler (image load, model change, mode radios, title text, EMV box)
        /// clears it. ConvertImageUpLoad reads it to decide whether it must ask for a save first.
        /// </summary>
        private bool listFileOpen;
        
        /// <summary>
        /// InitializeComponent must run first, because every named control is null until it does.
        /// The swipe box starts hidden and the logo slot visible, matching ATM mode. The picture
        /// limit set here equals the one cboScrType_SelectionChanged applies for model index 0, and
        /// the logo limit of 530 x 110 is set only here.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            chkAdv0Swipe.Visibility = Visibility.Hidden;

            chkLogoImg.Visibility = Visibility.Visible;
            textblockLogoImg.Visibility = Visibility.Visible;
                       
            imgList.maxResX = 800;
            imgList.maxResY = 480;
            imgList.maxLogoResX = 530;
            imgList.maxLogoResY = 110;

            string ver = "1.0.3";
            this.Title = "GenImagePack Editor  " + ver  + " - JalvoMex Inc.";
        }

        /*
         * Menu open / save / Reset event
         */

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            // Reset runs before the dialog, so cancelling the dialog still leaves a blank form in
            // ATM mode with model index 0. Reading the history may throw or return nothing, and
            // both cases end in the default folder under the user's Documents folder.
            Reset();
            bool res = true;
            List<string> l;
            string dir;
            try
            {
                l = StringHis.GetItems("OpenPath.his");
            }
            catch
            {
                l = null;
            }

            try
            {
                // The first history entry is used as the starting folder. Any exception in this
                // block, including one from a null list, lands in the catch below and selects the
                // default folder.
                if ((l.Count == 0) || (l == null))
                {
                    dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GenRmsPro\\";
                }
                else
                {
                    try
                    {
                        dir = l[0];
                    }
                    catch
                    {
                        dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GenRmsPro\\";
                    }
                }
            }
            catch
            {
                dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GenRmsPro\\";
            }

            // The starting folder is created when missing, so the dialog can open in it.
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.InitialDirectory = dir;
            dlg.DefaultExt = ".Lst";
            dlg.Filter = "Image Download List documents (.Lst)|*.Lst";

            // Show open file dialog box
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                openFilename = dlg.FileName;

                FileInfo fi = new FileInfo(openFilename);
                DirectoryInfo di = fi.Directory;

                // The chosen file's folder is written back under the same history key read above,
                // so the next Open can start there.
                StringHis.PutItem("OpenPath.his", di.FullName);
             
            }
            else
            {
                return;
            }
            
            // Each line is split on '=' and only lines with exactly two parts are read, so the
            // header line and any value that itself contains '=' are skipped. Tabs are then
            // removed from key and value. Example: "CENTER1<tab>=<tab>img\a.jpg" gives key
            // "CENTER1" and value "img\a.jpg".
            StreamReader st = new StreamReader(openFilename);            
            string text = st.ReadLine();
            BitmapImage bitImg = new BitmapImage();

            while (text != null)
            {
                string[] words = Regex.Split(text, "=");
                if( words.Length == 2 )
                {
                    if (words[0].Length > 0)
                    {
                        // Keys starting with '#' mark comment lines. The next line must be read
                        // before continue, because the loop test only looks at text and would
                        // otherwise see the same line again.
                        if (words[0].Substring(0, 1) == "#")
                        {
                            text = st.ReadLine();
                            continue;
                        }
                    }
                    words[0] = words[0].Replace("\t", "");
                    words[1] = words[1].Replace("\t", "");
                    // Ticking the brand radio fires radioBrandImage_Checked, which shows the brand
                    // slots and clears listFileOpen; the flag is set again after the loop.
                    if (words[0].CompareTo("BRANDNAME") == 0)
                    {
                        textTitleName.Text = words[1];
                        radioBrandImage.IsChecked = true;
                    }
                    if (words[0].CompareTo("MACHINETYPE") == 0)
                    {
                        // The value must be a decimal integer that is a valid combobox index. A
                        // changed index fires cboScrType_SelectionChanged, which empties every
                        // slot and sets new size limits, so image keys read before MACHINETYPE are
                        // lost. SaveListFile writes MACHINETYPE ahead of the image keys, which
                        // keeps them. When the index does not change, no event fires and nothing
                        // is cleared.
                        cboScrType.SelectedIndex = Convert.ToInt32(words[1]);

                        if (cboScrType.SelectedIndex == 3)
                        {
                            chkAdv0Swipe.Visibility = Visibility.Visible;
                        }
                    }
                    // Only these keys load an image. The plain and _BRD form of each key go to the
                    // same slot, and any other key is ignored.
                    if ((words[0].CompareTo("CENTER0") == 0) ||
                        (words[0].CompareTo("CENTER0_S") == 0) ||
                        (words[0].CompareTo("CENTER1") == 0) ||
                        (words[0].CompareTo("CENTER2") == 0) ||
                        (words[0].CompareTo("CENTER3") == 0) ||
                        (words[0].CompareTo("CENTER4") == 0) ||
                        (words[0].CompareTo("CENTER5") == 0) ||
                        (words[0].CompareTo("CENTER6") == 0) ||
                        (words[0].CompareTo("CENTER7") == 0) ||
                        (words[0].CompareTo("CENTER8") == 0) ||
                        (words[0].CompareTo("CENTER10") == 0) ||
                        (words[0].CompareTo("LOGOIMG") == 0) ||
                        /// Brand Image
                        (words[0].CompareTo("CENTER0_BRD") == 0) ||
                        (words[0].CompareTo("CENTER0_S_BRD") == 0) ||
                        (words[0].CompareTo("CENTER1_BRD") == 0) ||
                        (words[0].CompareTo("CENTER2_BRD") == 0) ||
                        (words[0].CompareTo("CENTER3_BRD") == 0) ||
                        (words[0].CompareTo("CENTER4_BRD") == 0) ||
                        (words[0].CompareTo("CENTER5_BRD") == 0) ||
                        (words[0].CompareTo("CENTER6_BRD") == 0) ||
                        (words[0].CompareTo("CENTER7_BRD") == 0) ||
                        (words[0].CompareTo("CENTER8_BRD") == 0) ||
                        (words[0].CompareTo("CENTER10_BRD") == 0) ||
                        (words[0].CompareTo("TRANSACTION_BRD") == 0) ||
                        (words[0].CompareTo("THANKYOU_BRD") == 0)                        
                        )
                    {
                        // Any _BRD key switches the form to brand mode, so a list with brand
                        // images but no BRANDNAME line still opens in brand mode.
                        if (words[0].Contains("_BRD"))
                        {
                            if (radioBrandImage.IsChecked != true)
                            {
                                radioBrandImage.IsChecked = true;
                            }
                        }

                        // Only I/O errors, such as a missing image file, are caught. They set res
                        // to false and skip the key, leaving its slot empty. As above, the next
                        // line is read before continue.
                        try
                        {
                            bitImg = new BitmapImage();
                            bitImg.BeginInit();
                            bitImg.UriSource = new System.Uri(words[1], System.UriKind.RelativeOrAbsolute);
                            bitImg.EndInit();                            
                        }
                        catch (System.IO.IOException)
                        {
                            res = false;
                            text = st.ReadLine();
                            continue;
                        }
                          
                        // CENTER0, CENTER10 and CENTER0_S all fill slot 0 and differ only in the
                        // boxes they set: CENTER0 ticks EMV, CENTER10 clears it, and CENTER0_S
                        // ticks swipe and leaves EMV as it is. This reverses the key choice in
                        // SaveListFile. No size is checked while opening; checkValidImage does
                        // that at save time.
                        if( (words[0].CompareTo("CENTER0") == 0) || (words[0].CompareTo("CENTER0_BRD") == 0) )
                        {
                            imgList.strAdv0File = words[1];
                            chkAdv0.IsChecked = true;
                            chkAdv0Swipe.IsChecked = false;
                            imgAdv0.Source = bitImg;
                            chkEMVType.IsChecked = true;

                            // The checkbox text holds the pixel size as "W x H", for example "800
                            // x 480". checkValidImage splits this text on " x " to test the
                            // limits, so every place that fills a slot must use the same format.
                            chkAdv0.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
                        }
                        else if ((words[0].CompareTo("CENTER10") == 0) || (words[0].CompareTo("CENTER10_BRD") == 0))
                        {
                            imgList.strAdv0File = words[1];
                            chkAdv0.IsChecked = true;
                            chkAdv0Swipe.IsChecked = false;
                            imgAdv0.Source = bitImg;
                            chkEMVType.IsChecked = false;
                            chkAdv0.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if ((words[0].CompareTo("CENTER0_S") == 0) || (words[0].CompareTo("CENTER0_S_BRD") == 0))
                        {
                            imgList.strAdv0File = words[1];
                            chkAdv0.IsChecked = true;
                            chkAdv0Swipe.IsChecked = true;
                            imgAdv0.Source = bitImg;
                            chkAdv0.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if ((words[0].CompareTo("CENTER1") == 0) || (words[0].CompareTo("CENTER1_BRD") == 0) )
                        {
                            imgList.strAdv1File = words[1];
                            chkAdv1.IsChecked = true;
                            imgAdv1.Source = bitImg;
                            chkAdv1.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if ((words[0].CompareTo("CENTER2") == 0) || (words[0].CompareTo("CENTER2_BRD") == 0))
                        {
                            imgList.strAdv2File = words[1];
                            chkAdv2.IsChecked = true;
                            imgAdv2.Source = bitImg;
                            chkAdv2.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if ((words[0].CompareTo("CENTER3") == 0) || (words[0].CompareTo("CENTER3_BRD") == 0))
                        {
                            imgList.strAdv3File = words[1];
                            chkAdv3.IsChecked = true;
                            imgAdv3.Source = bitImg;
                            chkAdv3.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if ((words[0].CompareTo("CENTER4") == 0) || (words[0].CompareTo("CENTER4_BRD") == 0))
                        {
                            imgList.strAdv4File = words[1];
                            chkAdv4.IsChecked = true;
                            imgAdv4.Source = bitImg;
                            chkAdv4.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if ((words[0].CompareTo("CENTER5") == 0) || (words[0].CompareTo("CENTER5_BRD") == 0))
                        {
                            imgList.strAdv5File = words[1];
                            chkAdv5.IsChecked = true;
                            imgAdv5.Source = bitImg;
                            chkAdv5.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
     
                        }
                        else if ((words[0].CompareTo("CENTER6") == 0) || (words[0].CompareTo("CENTER6_BRD") == 0))
                        {
                            imgList.strAdv6File = words[1];
                            chkAdv6.IsChecked = true;
                            imgAdv6.Source = bitImg;
                            chkAdv6.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if ((words[0].CompareTo("CENTER7") == 0) || (words[0].CompareTo("CENTER7_BRD") == 0))
                        {
                            imgList.strAdv7File = words[1];
                            chkAdv7.IsChecked = true;
                            imgAdv7.Source = bitImg;
                            chkAdv7.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if ((words[0].CompareTo("CENTER8") == 0) || (words[0].CompareTo("CENTER8_BRD") == 0))
                        {
                            imgList.strAdv8File = words[1];
                            chkAdv8.IsChecked = true;
                            imgAdv8.Source = bitImg;
                            chkAdv8.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if( words[0].CompareTo("LOGOIMG") == 0 )
                        {
                            // The logo uses its own limit, but like the other slots it is only
                            // tested later, in checkValidImage.
                            imgList.strLogoFile = words[1];
                            chkLogoImg.IsChecked = true;
                            imgLogoImg.Source = bitImg;
                            chkLogoImg.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);                            
                        }
                        else if (words[0].CompareTo("TRANSACTION_BRD") == 0)
                        {
                            // TRANSACTION_BRD and THANKYOU_BRD have no plain form, so these two
                            // slots are only filled from brand lists.
                            imgList.strBrandTransactionFile = words[1];
                            chkBrandTransactionImg.IsChecked = true;
                            imgBrandTransactionImg.Source = bitImg;
                            chkBrandTransactionImg.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
                        }
                        else if (words[0].CompareTo("THANKYOU_BRD") == 0)
                        {
                            imgList.strBrandThankyouFile = words[1];
                            chkBrandThankyouImg.IsChecked = true;
                            imgBrandThankyouImg.Source = bitImg;
                            chkBrandThankyouImg.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
                        }
                    }
                }

                text = st.ReadLine();
            }

            st.Close();

            // The flag is set after the loop because the title, radio and combobox handlers fired
            // above clear it while the file is read.
            listFileOpen = true;

            if (res == false)
            {
                // One message covers every missing image. The slots that did load stay filled and
                // can be saved.
                MessageBox.Show("File not found.\nPlease check your images.");
            }
        }

        /// <summary>
        /// Validates the form in four stages and stops at the first that fails, returning false
        /// with its message in err. Some slot of the current mode must be ticked; ticked slots with
        /// no path are unticked; at least one ticked slot must have a path longer than three
        /// characters; and every ticked slot's "W x H" text must fit its limit. Stage two changes
        /// checkbox state, so those slots are left out of the list that SaveListFile then writes.
        /// </summary>
        private bool checkValidImage( out string err )
        {
            int i;
            string[] sp;
            bool check;

            if (radioATMImage.IsChecked == true)
            {
                // ATM mode counts the nine picture slots and the logo. Brand mode counts the nine
                // picture slots and the two brand slots.
                if ((chkAdv0.IsChecked == false) &&
                    (chkAdv1.IsChecked == false) &&
                    (chkAdv2.IsChecked == false) &&
                    (chkAdv3.IsChecked == false) &&
                    (chkAdv4.IsChecked == false) &&
                    (chkAdv5.IsChecked == false) &&
                    (chkAdv6.IsChecked == false) &&
                    (chkAdv7.IsChecked == false) &&
                    (chkAdv8.IsChecked == false) &&
                    (chkLogoImg.IsChecked == false) )
                {
                    err = " Please, select images ";

                    return false;
                }
            }
            else
            {
                if ((chkAdv0.IsChecked == false) &&
                   (chkAdv1.IsChecked == false) &&
                   (chkAdv2.IsChecked == false) &&
                   (chkAdv3.IsChecked == false) &&
                   (chkAdv4.IsChecked == false) &&
                   (chkAdv5.IsChecked == false) &&
                   (chkAdv6.IsChecked == false) &&
                   (chkAdv7.IsChecked == false) &&
                   (chkAdv8.IsChecked == false) &&
                   (chkBrandTransactionImg.IsChecked == false) &&
                   (chkBrandThankyouImg.IsChecked == false)
                   )
                {
                    err = " Please, select images ";

                    return false;
                }
            }

            // 이미지 파일 없는 경우 check 해제하기
            if (chkAdv0.IsChecked == true)
            {
                // Besides clearing empty slots, this stage leaves every still-ticked slot with a
                // non-null path, which the Length tests in the next stage rely on.
                if ((imgList.strAdv0File == null) || (imgList.strAdv0File.Length == 0))
                {
                    chkAdv0.IsChecked = false;
                }
            }
            if (chkAdv1.IsChecked == true)
            {
                if ((imgList.strAdv1File == null) || (imgList.strAdv1File.Length == 0))
                {
                    chkAdv1.IsChecked = false;
                }
            }
            if (chkAdv2.IsChecked == true)
            {
                if ((imgList.strAdv2File == null) || (imgList.strAdv2File.Length == 0))
                {
                    chkAdv2.IsChecked = false;
                }
            }
            if (chkAdv3.IsChecked == true)
            {
                if ((imgList.strAdv3File == null) || (imgList.strAdv3File.Length == 0))
                {
                    chkAdv3.IsChecked = false;
                }
            }
            if (chkAdv4.IsChecked == true)
            {
                if ((imgList.strAdv4File == null) || (imgList.strAdv4File.Length == 0))
                {
                    chkAdv4.IsChecked = false;
                }
            }
            if (chkAdv5.IsChecked == true)
            {
                if ((imgList.strAdv5File == null) || (imgList.strAdv5File.Length == 0))
                {
                    chkAdv5.IsChecked = false;
                }
            }
            if (chkAdv6.IsChecked == true)
            {
                if ((imgList.strAdv6File == null) || (imgList.strAdv6File.Length == 0))
                {
                    chkAdv6.IsChecked = false;
                }
            }
            if (chkAdv7.IsChecked == true)
            {
                if ((imgList.strAdv7File == null) || (imgList.strAdv7File.Length == 0))
                {
                    chkAdv7.IsChecked = false;
                }
            }
            if (chkAdv8.IsChecked == true)
            {
                if ((imgList.strAdv8File == null) || (imgList.strAdv8File.Length == 0))
                {
                    chkAdv8.IsChecked = false;
                }
            }
            if (chkLogoImg.IsChecked == true)
            {
                if ((imgList.strLogoFile == null) || (imgList.strLogoFile.Length == 0))
                {
                    chkLogoImg.IsChecked = false;
                }
            }
            if (chkBrandTransactionImg.IsChecked == true)
            {
                if ((imgList.strBrandTransactionFile == null) || (imgList.strBrandTransactionFile.Length == 0))
                {
                    chkBrandTransactionImg.IsChecked = false;
                }
            }
            if (chkBrandThankyouImg.IsChecked == true)
            {
                if ((imgList.strBrandThankyouFile == null) || (imgList.strBrandThankyouFile.Length == 0))
                {
                    chkBrandThankyouImg.IsChecked = false;
                }
            }

            // 파일 명이 없는 경우 이미지 파일, 파일명 체크
            i = 0;
            // A path counts only when it is longer than three characters, so "a.j" does not count
            // and "a.jpg" does. Besides the nine picture slots, ATM mode counts only the logo and
            // brand mode only the two brand slots. When nothing counts, the method fails with " No
            // filename ".
            if ((chkAdv0.IsChecked == true) && (imgList.strAdv0File.Length > 3) )
            {
                i++;
            }
            if ((chkAdv1.IsChecked == true) && (imgList.strAdv1File.Length > 3))
            {
                i++;
            }
            if ((chkAdv2.IsChecked == true) && (imgList.strAdv2File.Length > 3))
            {
                i++;
            }
            if ((chkAdv3.IsChecked == true) && (imgList.strAdv3File.Length > 3))
            {
                i++;
            }
            if ((chkAdv4.IsChecked == true) && (imgList.strAdv4File.Length > 3))
            {
                i++;
            }
            if ((chkAdv5.IsChecked == true) && (imgList.strAdv5File.Length > 3))
            {
                i++;
            }
            if ((chkAdv6.IsChecked == true) && (imgList.strAdv6File.Length > 3))
            {
                i++;
            }
            if ((chkAdv7.IsChecked == true) && (imgList.strAdv7File.Length > 3))
            {
                i++;
            }
            if ((chkAdv8.IsChecked == true) && (imgList.strAdv8File.Length > 3))
            {
                i++;
            }

            if (radioATMImage.IsChecked == true)
            {
                if ((chkLogoImg.IsChecked == true) && (imgList.strLogoFile.Length > 3))
                {
                    i++;
                }
            }
            else
            {
                if ((chkBrandTransactionImg.IsChecked == true) && (imgList.strBrandTransactionFile.Length > 3))
                {
                    i++;
                }
                if ((chkBrandThankyouImg.IsChecked == true) && (imgList.strBrandThankyouFile.Length > 3))
                {
                    i++;
                }
            }

            if (i < 1)
            {
                err = " No filename ";
                return false;
            }

            // 이미지 파일 검사.
            check = true;
            // Each block runs only while check is still true, so the first slot that is over its
            // limit or has unreadable text decides the result. Example: "1024 x 768" splits into
            // "1024" and "768"; with a limit of 800 x 480 the width fails. Empty text splits into
            // a single part and also fails.
            if (check == true)
            {
                if (chkAdv0.IsChecked == true)
                {
                    sp = Regex.Split(chkAdv0.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkAdv1.IsChecked == true)
                {
                    sp = Regex.Split(chkAdv1.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkAdv2.IsChecked == true)
                {
                    sp = Regex.Split(chkAdv2.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkAdv3.IsChecked == true)
                {
                    sp = Regex.Split(chkAdv3.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkAdv4.IsChecked == true)
                {
                    sp = Regex.Split(chkAdv4.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkAdv5.IsChecked == true)
                {
                    sp = Regex.Split(chkAdv5.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkAdv6.IsChecked == true)
                {
                    sp = Regex.Split(chkAdv6.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkAdv7.IsChecked == true)
                {
                    sp = Regex.Split(chkAdv7.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkAdv8.IsChecked == true)
                {
                    sp = Regex.Split(chkAdv8.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkLogoImg.IsChecked == true)
                {
                    sp = Regex.Split(chkLogoImg.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        // The logo is held to the 530 x 110 logo limit. The picture and brand
                        // slots use the model's limit from cboScrType_SelectionChanged.
                        if (Convert.ToInt32(sp[0]) > imgList.maxLogoResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxLogoResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkBrandTransactionImg.IsChecked == true)
                {
                    sp = Regex.Split(chkBrandTransactionImg.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            if (check == true)
            {
                if (chkBrandThankyouImg.IsChecked == true)
                {
                    sp = Regex.Split(chkBrandThankyouImg.Content.ToString(), " x ");
                    if (sp.Length != 2)
                    {
                        check = false;
                    }
                    else
                    {
                        if (Convert.ToInt32(sp[0]) > imgList.maxResX) check = false;
                        if (Convert.ToInt32(sp[1]) > imgList.maxResY) check = false;
                    }
                }
            }
            // One message covers every size failure without naming the slot.
            if (check == false)
            {
                err = " Image file size is too big.\n Please, check image files.";
                return false;
            }

            err = "";
            return true;
        }

        /// <summary>
        /// Validates the form, asks for a target path, and writes the list under a header line. On
        /// success it returns true, puts the chosen path in ListFileName and makes that file the
        /// current list. A validation failure or a cancelled dialog returns false without writing.
        /// Any exception is shown in full and also returns false.
        /// </summary>
        private bool SaveListFile( out string ListFileName)
        {
            string err;
            string filename;
            string[] sp;
            string path;
            Microsoft.Win32.SaveFileDialog dlg;
            bool? result;
            TextWriter tw;
            string text;
            string brandSuffix;

            try
            {
                /*
                 * list file 을 저장한 후에 .bin 을 생성하는 부분을 별도로 하였음.
                 */

                ListFileName = "";

                // 이미지 선택 체크
                if (checkValidImage(out err) == false)
                {
                    // Validation may already have unticked slots with no path, even when it then
                    // fails.
                    System.Windows.MessageBox.Show(err);
                    return false;
                }

                // The default save name is the last backslash-separated part of the current list
                // path; for example "C:\Lists\shop.Lst" gives "shop.Lst". An empty path stays
                // empty. The split pattern is a regex for one backslash.
                filename = string.Format("{0}", openFilename);
                if (filename.Length > 0)
                {
                    sp = Regex.Split(filename, "\\\\");
                    filename = sp[sp.Length - 1];
                }

                // The dialog opens in the fixed folder under Documents, not in the folder
                // remembered by the Open history.
                path = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GenRmsPro\\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                // dialog open
                dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.InitialDirectory = path;
                dlg.Filter = "Image Download List documents (.Lst)|*.Lst";
                dlg.FileName = filename;
                result = dlg.ShowDialog();


                // Process open file dialog box results 
                if (result == true)
                {
                    // ListFileName is filled as soon as a path is chosen. The catch resets it to
                    // empty if the write then fails.
                    filename = dlg.FileName;
                    ListFileName = filename;
                }
                else
                {
                    return false;
                }

                // 파일 저장
                tw = new StreamWriter(filename);

                // StreamWriter replaces an existing file of that name. Every line has the form
                // KEY<tab>=<tab>value, which the open routine splits on '=' and strips of tabs.
                text = "[IMAGE DOWNLOAD LIST]";
                tw.WriteLine(text);

                if (radioBrandImage.IsChecked == true)
                {
                    // BRANDNAME is written only in brand mode. When a list with it is opened, the
                    // form switches to brand mode.
                    text = string.Format("BRANDNAME\t=\t{0}", textTitleName.Text);
                    tw.WriteLine(text);
                }

                // machinetype
                text = string.Format("MACHINETYPE\t=\t{0}", cboScrType.SelectedIndex);
                // MACHINETYPE goes before any image key because applying it on open clears all
                // slots, so image keys placed earlier would be lost.
                tw.WriteLine(text);

                /*
                 * 세로 : 0, 1(CB), 2(EA)
                 * 가로 : 7,8,9,10,11   1024 x  768  or   1280 x 800
                 */

                // top line
                brandSuffix = "";
                // In brand mode every picture slot key gets "_BRD", so CENTER3 becomes
                // CENTER3_BRD. The open routine maps both forms to the same slot.
                if (radioBrandImage.IsChecked == true)
                {
                    brandSuffix = "_BRD";
                }

                // Slot 0 has three key forms. The EMV box picks CENTER0 when ticked and CENTER10
                // when not, and only model index 3 with EMV ticked adds "_S" when the swipe box is
                // ticked. For example, an EMV-ticked brand list on index 3 with swipe ticked writes
                // "CENTER0_S_BRD".
                if (chkAdv0.IsChecked == true)
                {
                    if (chkEMVType.IsChecked == true)
                    {
                        if (cboScrType.SelectedIndex == 3)
                        {
                            if (chkAdv0Swipe.IsChecked == true)
                            {
                                text = string.Format("CENTER0_S{1}\t=\t{0}", imgList.strAdv0File, brandSuffix);
                            }
                            else
                            {
                                text = string.Format("CENTER0{1}\t=\t{0}", imgList.strAdv0File, brandSuffix);
                            }
                        }
                        else
                        {
                            text = string.Format("CENTER0{1}\t=\t{0}", imgList.strAdv0File, brandSuffix);
                        }
                        tw.WriteLine(text);
                    }
                    else
                    {
                        // There is no CENTER10_S key: the open routine and the package builders
                        // know only CENTER10 for slot 0 without EMV, whatever the swipe box says.
                        text = string.Format("CENTER10{1}\t=\t{0}", imgList.strAdv0File, brandSuffix);
                        tw.WriteLine(text);
                    }
                }
                // Slots 1 to 8 map directly to CENTER1 to CENTER8. They are written in slot order
                // and only when ticked.
                if (chkAdv1.IsChecked == true)
                {
                    text = string.Format("CENTER1{1}\t=\t{0}", imgList.strAdv1File, brandSuffix);
                    tw.WriteLine(text);
                }
                if (chkAdv2.IsChecked == true)
                {
                    text = string.Format("CENTER2{1}\t=\t{0}", imgList.strAdv2File, brandSuffix);
                    tw.WriteLine(text);
                }
                if (chkAdv3.IsChecked == true)
                {
                    text = string.Format("CENTER3{1}\t=\t{0}", imgList.strAdv3File, brandSuffix);
                    tw.WriteLine(text);
                }
                if (chkAdv4.IsChecked == true)
                {
                    text = string.Format("CENTER4{1}\t=\t{0}", imgList.strAdv4File, brandSuffix);
                    tw.WriteLine(text);
                }
                if (chkAdv5.IsChecked == true)
                {
                    text = string.Format("CENTER5{1}\t=\t{0}", imgList.strAdv5File, brandSuffix);
                    tw.WriteLine(text);
                }
                if (chkAdv6.IsChecked == true)
                {
                    text = string.Format("CENTER6{1}\t=\t{0}", imgList.strAdv6File, brandSuffix);
                    tw.WriteLine(text);
                }
                if (chkAdv7.IsChecked == true)
                {
                    text = string.Format("CENTER7{1}\t=\t{0}", imgList.strAdv7File, brandSuffix);
                    tw.WriteLine(text);
                }
                if (chkAdv8.IsChecked == true)
                {
                    text = string.Format("CENTER8{1}\t=\t{0}", imgList.strAdv8File, brandSuffix);
                    tw.WriteLine(text);
                }
                // The logo line is written only in ATM mode, where brandSuffix is empty, so its
                // key is always plain LOGOIMG. The two brand slots are written only in brand mode,
                // with fixed _BRD keys. A slot of the other mode is left out even if it is still
                // ticked.
                if (radioATMImage.IsChecked == true)
                {
                    if (chkLogoImg.IsChecked == true)
                    {
                        text = string.Format("LOGOIMG{1}\t=\t{0}", imgList.strLogoFile, brandSuffix);
                        tw.WriteLine(text);
                    }
                }
                else
                {
                    if (radioBrandImage.IsChecked == true)
                    {
                        if (chkBrandTransactionImg.IsChecked == true)
                        {
                            text = string.Format("TRANSACTION_BRD\t=\t{0}", imgList.strBrandTransactionFile);
                            tw.WriteLine(text);
                        }
                        if (chkBrandThankyouImg.IsChecked == true)
                        {
                            text = string.Format("THANKYOU_BRD\t=\t{0}", imgList.strBrandThankyouFile);
                            tw.WriteLine(text);
                        }
                    }
                }

                // Closing flushes the buffered lines; the file is complete only after this call.
                tw.Close();

                // After a successful write the form matches this file, so ConvertImageUpLoad can
                // reuse it without another save.
                listFileOpen = true;
                openFilename = filename;

                return true;
            }
            catch (Exception ee)
            {
                // Any exception raised in the steps above ends here, and its full text is shown.
                ListFileName = "";
                System.Windows.MessageBox.Show(ee.ToString());

                return false;
            }
        }
        /// <summary>
        /// Saves the list and then builds from it with MakeBinfile.MakeImageBinList, passing the
        /// saved list path. A cancelled or failed save stops before the build. Only the success
        /// flag of the build is used here.
        /// </summary>
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            string filename;
            string binFile;
            bool ret;

            ret = SaveListFile( out filename);
            if (ret == false)
            {
                return;
            }

            // Make .BIN file
            int model;
            string lstFilename;
            MakeBinfile bf = new MakeBinfile();

            ret = bf.MakeImageBinList( out model, out binFile, out lstFilename, filename );
            if (ret == false)
            {
                MessageBox.Show("BIN File Save Fail");
                return;
            }

            // This repeats what SaveListFile already set, so the form stays marked as matching the
            // saved list after the build.
            listFileOpen = true;

            openFilename = filename;

        }

        /// <summary>
        /// One handler serves the load button of every slot, and the sender reference decides which
        /// slot gets the image. It picks a .jpg file, may shrink it to the slot's limit, loads the
        /// result for preview, and fills the slot's path, preview and "W x H" text together.
        /// </summary>
        private void btnImageLoad_Click(object sender, RoutedEventArgs e)
        {
            // btn is null when the sender is not a Button. Then no slot matches below, and only
            // listFileOpen changes.
            Button btn = sender as Button;
            string filename;
            List<string> l;
            string dir;

            try
            {
                // Image loads use their own history key, so the image folder and the list folder
                // are remembered separately.
                l = StringHis.GetItems("LoadImgPath.his");
            }
            catch
            {
                l = null;
            }

            try
            {

                // As in ButtonOpen_Click, any failure here, including a null history list, selects
                // the default folder.
                if ((l.Count == 0) || (l == null))
                {
                    dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GenRmsPro\\";
                }
                else
                {
                    try
                    {
                        dir = l[0];
                    }
                    catch
                    {
                        dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GenRmsPro\\";
                    }
                }
            }
            catch
            {
                dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GenRmsPro\\";
            }

            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }


            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Image Files (*.jpg)|*.jpg";
            dlg.InitialDirectory = dir;

            // Show open file dialog box
            bool? result = dlg.ShowDialog();

            var restoreDir = "";
            // Process open file dialog box results 
            if (result == true)
            {
                // Open document 
                filename = dlg.FileName;

                try
                {
                    // The picked file's folder is remembered for the next load. If it cannot be
                    // derived, the starting folder is stored instead, and a failed history write
                    // is ignored.
                    restoreDir = System.IO.Path.GetDirectoryName(filename);
                }
                catch
                {
                    restoreDir = dir;
                }

                try
                {
                    StringHis.PutItem("LoadImgPath.his", restoreDir);
                }
                catch
                {
                }
            }
            else
            {
                return;
            }

            // Image transform
            string fileExt = System.IO.Path.GetExtension(filename).ToLower();
            // tgtfile starts as the picked file and is replaced only when the resize box is
            // ticked.
            string tgtfile = filename;
            BitmapImage bitImg = new BitmapImage();
            int x, y;

            // The logo slot gets the logo limit and an output extension of .bmp, so a shrunk logo
            // is written as a bitmap even though the source is a .jpg. A logo that already fits
            // keeps its original .jpg path.
            if (btn == btnLogoImg)
            {
                x = imgList.maxLogoResX;
                y = imgList.maxLogoResY;
                fileExt = ".bmp";   // Logo Image는 bmp 파일

            }
            else
            {
                x = imgList.maxResX;
                y = imgList.maxResY;

            }
            // With the resize box cleared, the original file is used at any size, and only
            // checkValidImage rejects it later if it is too big. With the box ticked, tgtfile is
            // the resized copy, the unchanged source, or an empty string after a write error.
            if (chkTransform.IsChecked == true)
            {
                transformImage(out tgtfile, filename, x, y, fileExt);
            }

            // Any load failure returns without a message and before listFileOpen is cleared, so
            // the slot and the flag keep their old values.
            try
            {
                bitImg.BeginInit();
                bitImg.UriSource = new System.Uri(tgtfile, System.UriKind.RelativeOrAbsolute);
                bitImg.EndInit();
            }
            catch
            {
                return;
            }

            // The stored path is the file actually shown, which may be the resized copy rather
            // than the picked file. This is the path the saved list will name.
            if (btn == btnAdv0)
            {
                imgList.strAdv0File = tgtfile;
                chkAdv0.IsChecked = true;
                imgAdv0.Source = bitImg;
                chkAdv0.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnAdv1)
            {
                imgList.strAdv1File = tgtfile;
                chkAdv1.IsChecked = true;
                imgAdv1.Source = bitImg;
                chkAdv1.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnAdv2)
            {
                imgList.strAdv2File = tgtfile;
                chkAdv2.IsChecked = true;
                imgAdv2.Source = bitImg;
                chkAdv2.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnAdv3)
            {
                imgList.strAdv3File = tgtfile;
                chkAdv3.IsChecked = true;
                imgAdv3.Source = bitImg;
                chkAdv3.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnAdv4)
            {
                imgList.strAdv4File = tgtfile;
                chkAdv4.IsChecked = true;
                imgAdv4.Source = bitImg;
                chkAdv4.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnAdv5)
            {
                imgList.strAdv5File = tgtfile;
                chkAdv5.IsChecked = true;
                imgAdv5.Source = bitImg;
                chkAdv5.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnAdv6)
            {
                imgList.strAdv6File = tgtfile;
                chkAdv6.IsChecked = true;
                imgAdv6.Source = bitImg;
                chkAdv6.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnAdv7)
            {
                imgList.strAdv7File = tgtfile;
                chkAdv7.IsChecked = true;
                imgAdv7.Source = bitImg;
                chkAdv7.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnAdv8)
            {
                imgList.strAdv8File = tgtfile;
                chkAdv8.IsChecked = true;
                imgAdv8.Source = bitImg;
                chkAdv8.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnLogoImg)
            {
                imgList.strLogoFile = tgtfile;
                chkLogoImg.IsChecked = true;
                imgLogoImg.Source = bitImg;
                chkLogoImg.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnBrandTransactionImg)
            {
                imgList.strBrandTransactionFile = tgtfile;
                chkBrandTransactionImg.IsChecked = true;
                imgBrandTransactionImg.Source = bitImg;
                chkBrandTransactionImg.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }
            else if (btn == btnBrandThankyouImg)
            {
                imgList.strBrandThankyouFile = tgtfile;
                chkBrandThankyouImg.IsChecked = true;
                imgBrandThankyouImg.Source = bitImg;
                chkBrandThankyouImg.Content = string.Format("{0} x {1}", bitImg.PixelWidth, bitImg.PixelHeight);
            }

            // Any successful load makes the form differ from the saved list.
            listFileOpen = false;
        }
        
        /*
         * Transform image
         */
        private void transformImage( out string tgtfile, string sourceFile, int x, int y, string fileExt )
        {
            // Returns in tgtfile the path of an image that fits within x by y. That is the source
            // path when the image already fits, or a new scaled copy in the Documents folder.
            // Width and height are scaled by separate factors, so the copy is exactly x by y.
            // Example: 900 x 300 with a limit of 800 x 480 scales by 0.889 and 1.6, giving 800 x
            // 480 with the height stretched.
            string localPath = "";

            BitmapImage s = new BitmapImage();
            s.BeginInit();
            s.UriSource = new System.Uri(sourceFile, System.UriKind.RelativeOrAbsolute);
            s.EndInit();

            // Scaling happens when either side is over the limit. An image that fits on both sides
            // is used as it is, even if it is smaller than the limit.
            if ((s.PixelWidth > x) || (s.PixelHeight > y))
            {
                TransformedBitmap t = new TransformedBitmap();
                t.BeginInit();
                t.Source = s;
                // Both factors are computed in double, so integer division cannot round them to
                // zero; for 1600 x 960 and a limit of 800 x 480 they are 0.5 and 0.5.
                t.Transform = new ScaleTransform((double)x / (double)s.PixelWidth, (double)y / (double)s.PixelHeight);

                t.EndInit();

                string curPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GenRmsPro\\";
                // The target name is built from the source name and a hash of its folder, so two
                // sources with the same base name in different folders write different files.
                tgtfile = curPath + System.IO.Path.GetFileNameWithoutExtension(sourceFile) + "_" + System.IO.Path.GetDirectoryName(sourceFile).GetHashCode().ToString("X8");

                try
                {
                    MemoryStream buffer = new MemoryStream();
                    // fileExt only chooses the encoder. The caller passes ".bmp" for the logo and
                    // otherwise the picked file's extension, which the load dialog limits to .jpg.
                    if (fileExt.CompareTo(".bmp") == 0)
                    {
                        BmpBitmapEncoder bitEnc = new BmpBitmapEncoder();
                        bitEnc.Frames.Add(BitmapFrame.Create(t));
                        // File.Create replaces any earlier file of that name, so loading the same
                        // source again writes to the same output path.
                        localPath = tgtfile + "_resize.bmp";
                        FileStream stream = File.Create(localPath);

                        bitEnc.Save(stream);
                        stream.Close();
                    }
                    else
                    {
                        JpegBitmapEncoder bitEnc = new JpegBitmapEncoder();
                        bitEnc.Frames.Add(BitmapFrame.Create(t));
                        localPath = tgtfile + "_resize.jpg";

                        // The read-only flag is cleared first because File.Create cannot replace a
                        // read-only file.
                        if (File.Exists(localPath))
                        {
                            var destFileAttributes = new FileInfo(localPath);
                            if (destFileAttributes.IsReadOnly)
                            {
                                destFileAttributes.IsReadOnly = false;
                            }
                        }

                        FileStream stream = File.Create(localPath);

                        bitEnc.Save(stream);
                        stream.Close();
                    }
                }
                catch (IOException e)
                {
                    // An empty path makes the caller's load fail, so the slot keeps its image.
                    MessageBox.Show(e.Message);
                    localPath = "";
                }
            }
            else
            {
                // No copy is made when the source fits, so the slot points straight at the picked
                // file.
                localPath = sourceFile;
            }

            tgtfile = localPath;

        }
        /// <summary>
        /// Assigning Attributes replaces the whole set with Archive alone, which drops read-only,
        /// hidden and any other flags. The IsReadOnly line then sets the read-only flag to false
        /// again.
        /// </summary>
        private void ImageFileReadOnlyRemove(string imgpath)
        {
            var destFileAttributes = new FileInfo(imgpath);
            destFileAttributes.Attributes = FileAttributes.Archive;
            destFileAttributes.IsReadOnly = false;
            return;
        }

        // 기기선택 Combobox
        private void cboScrType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler returns early while the swipe box does not exist yet. Otherwise any
            // model change clears every slot and sets new size limits.
            if (chkAdv0Swipe == null)
                return;

            // 기기선택이 변경 되는 경우 모두 초기화 하기
            cboScrType_Change_Reset();

            /*
            * EMV & Swipe combined image : text list는 CENTEP0_S file만 정의 한다.  Machine Code 이미지가 EA- 인 경우 로딩은 EMV 만 한다.
            */
            // combox EA- 인 경우에는 EA- 전용   1.0.1
            if (cboScrType.SelectedIndex == 3)
            {
                chkAdv0Swipe.Visibility = Visibility.Visible;
            }
            else
            {
                chkAdv0Swipe.Visibility = Visibility.Hidden;
            }

            // Size limits by model index: 1 and 2 allow 800 x 600, 7 to 10 allow 1024 x 768, 11
            // and 12 allow 1280 x 800, and every other index 800 x 480. These first two lines
            // supply the 800 width for indices 1 and 2, whose branch sets only the height. The
            // logo limit is not touched.
            imgList.maxResX = 800;
            imgList.maxResY = 480;
            if ((cboScrType.SelectedIndex == 1) || (cboScrType.SelectedIndex == 2))
            {
                imgList.maxResY = 600;
            }
            else if ((cboScrType.SelectedIndex >= 7) && (cboScrType.SelectedIndex <= 10))
            {
                imgList.maxResX = 1024;
                imgList.maxResY = 768;
            }
            else if (cboScrType.SelectedIndex == 11)
            {
                imgList.maxResX = 1280;
                imgList.maxResY = 800;
            }
            else if (cboScrType.SelectedIndex == 12)
            {
                imgList.maxResX = 1280;
                imgList.maxResY = 800;
            }
            else
            {
                imgList.maxResX = 800;
                imgList.maxResY = 480;
            }

            // MACHINETYPE is part of the saved list, so a model change marks the form as differing
            // from it.
            listFileOpen = false;
            
        }

        //기기선택이 변경 되는 경우 모두 초기화 하기
        private void cboScrType_Change_Reset()
        {
            // Empties every slot's tick, preview, path and size text and ticks the resize box, so
            // images picked for one model's size are not carried over to another. The two brand
            // slots lose their path and text but keep their tick; checkValidImage later unticks
            // them because the path is empty. Title, mode, EMV box and list path are left alone.
            chkAdv0.IsChecked = false;
            chkAdv1.IsChecked = false;
            chkAdv2.IsChecked = false;
            chkAdv3.IsChecked = false;
            chkAdv4.IsChecked = false;
            chkAdv5.IsChecked = false;
            chkAdv6.IsChecked = false;
            chkAdv7.IsChecked = false;
            chkAdv8.IsChecked = false;
            chkLogoImg.IsChecked = false;

            // resize image
            chkTransform.IsChecked = true;
            
            // 이미지 초기화
            imgAdv0.Source = null;
            imgAdv1.Source = null;
            imgAdv2.Source = null;
            imgAdv3.Source = null;
            imgAdv4.Source = null;
            imgAdv5.Source = null;
            imgAdv6.Source = null;
            imgAdv7.Source = null;
            imgAdv8.Source = null;
            imgLogoImg.Source = null;
            imgBrandTransactionImg.Source = null;
            imgBrandThankyouImg.Source = null;

            // data 초기화
            imgList.strAdv0File = "";
            imgList.strAdv1File = "";
            imgList.strAdv2File = "";
            imgList.strAdv3File = "";
            imgList.strAdv4File = "";
            imgList.strAdv5File = "";
            imgList.strAdv6File = "";
            imgList.strAdv7File = "";
            imgList.strAdv8File = "";
            imgList.strLogoFile = "";
            imgList.strBrandTransactionFile = "";
            imgList.strBrandThankyouFile = "";

            // Image 파일명 초기화
            chkAdv0.Content = "";
            chkAdv1.Content = "";
            chkAdv2.Content = "";
            chkAdv3.Content = "";
            chkAdv4.Content = "";
            chkAdv5.Content = "";
            chkAdv6.Content = "";
            chkAdv7.Content = "";
            chkAdv8.Content = "";
            chkLogoImg.Content = "";
            chkBrandTransactionImg.Content = "";
            chkBrandThankyouImg.Content = "";

        }

        /// <summary>
        /// Returns the whole form to its start state. The slot clearing is the same as in
        /// cboScrType_Change_Reset, and in addition the list path, title, model index and mode are
        /// reset. Setting the model index to 0 and ticking the ATM radio fire their handlers only
        /// when the value actually changes.
        /// </summary>
        private void Reset()
        {
            // The swipe box is ticked, and hidden unless the current model is index 3. When the
            // index then changes to 0 below, the selection handler hides it.
            chkAdv0Swipe.IsChecked = true;
            if (cboScrType.SelectedIndex != 3)
            {
                chkAdv0Swipe.Visibility = Visibility.Hidden;
            }

            chkAdv0.IsChecked = false;
            chkAdv1.IsChecked = false;
            chkAdv2.IsChecked = false;
            chkAdv3.IsChecked = false;
            chkAdv4.IsChecked = false;
            chkAdv5.IsChecked = false;
            chkAdv6.IsChecked = false;
            chkAdv7.IsChecked = false;
            chkAdv8.IsChecked = false;
            chkLogoImg.IsChecked = false;

            // resize image
            chkTransform.IsChecked = true;
            
            // 이미지 초기화
            imgAdv0.Source = null;
            imgAdv1.Source = null;
            imgAdv2.Source = null;
            imgAdv3.Source = null;
            imgAdv4.Source = null;
            imgAdv5.Source = null;
            imgAdv6.Source = null;
            imgAdv7.Source = null;
            imgAdv8.Source = null;
            imgLogoImg.Source = null;
            imgBrandTransactionImg.Source = null;
            imgBrandThankyouImg.Source = null;

            // data 초기화
            imgList.strAdv0File = "";
            imgList.strAdv1File = "";
            imgList.strAdv2File = "";
            imgList.strAdv3File = "";
            imgList.strAdv4File = "";
            imgList.strAdv5File = "";
            imgList.strAdv6File = "";
            imgList.strAdv7File = "";
            imgList.strAdv8File = "";
            imgList.strLogoFile = "";
            imgList.strBrandTransactionFile = "";
            imgList.strBrandThankyouFile = "";

            // Image 파일명 초기화
            chkAdv0.Content = "";
            chkAdv1.Content = "";
            chkAdv2.Content = "";
            chkAdv3.Content = "";
            chkAdv4.Content = "";
            chkAdv5.Content = "";
            chkAdv6.Content = "";
            chkAdv7.Content = "";
            chkAdv8.Content = "";
            chkLogoImg.Content = "";
            chkBrandTransactionImg.Content = "";
            chkBrandThankyouImg.Content = "";

            openFilename = "";
            textTitleName.Text = "";
            cboScrType.SelectedIndex = 0;
            radioATMImage.IsChecked = true;
            openFilename = "";

            // This is set last, after the handlers fired above have already cleared it.
            listFileOpen = false;

        }
        
        // Reset button Click
        private void ButtonReset_Click(object sender, RoutedEventArgs e)
        {
            // This is the same reset that ButtonOpen_Click runs before its dialog.
            Reset();

        }

        /// <summary>
        /// Shows the limit that the slot under the mouse will be checked against. Picture and brand
        /// buttons show the model's limit, and the logo button shows the fixed logo limit.
        /// </summary>
        private void btn_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Button btn = sender as Button;

            if ((btn == btnAdv0) ||
                (btn == btnAdv1) ||
                (btn == btnAdv2) ||
                (btn == btnAdv3) ||
                (btn == btnAdv4) ||
                (btn == btnAdv5) ||
                (btn == btnAdv6) ||
                (btn == btnAdv7) ||
                (btn == btnAdv8) ||
                (btn == btnBrandTransactionImg) ||
                (btn == btnBrandThankyouImg) 
                )
            {
                labelStatus.Content = string.Format("The maximum resolution of image is {0} x {1}.", imgList.maxResX, imgList.maxResY);
            }
            else if ((btn == btnLogoImg))
            {
                labelStatus.Content = string.Format("The maximum resolution of image is {0} x {1}.", imgList.maxLogoResX, imgList.maxLogoResY);
            }            
        }

        private void btn_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            labelStatus.Content = "";
        }

        /// <summary>
        /// Switches the visible slots to ATM mode: the logo is shown, the two brand slots are
        /// hidden, and the title box is disabled. Hidden slots keep their data, because
        /// SaveListFile writes only the slots of the current mode. The null check skips the layout
        /// change while the controls do not exist yet.
        /// </summary>
        private void radioATMImage_Checked(object sender, RoutedEventArgs e)
        {
            if( chkLogoImg != null )
            { 
                chkLogoImg.Visibility = Visibility.Visible;
                textblockLogoImg.Visibility = Visibility.Visible;

                btnLogoImg.Visibility = Visibility.Visible;

                chkBrandTransactionImg.Visibility = Visibility.Hidden;
                textblockBrandTransactionImg.Visibility = Visibility.Hidden;

                btnBrandTransactionImg.Visibility = Visibility.Hidden;

                chkBrandThankyouImg.Visibility = Visibility.Hidden;
                textblockBrandThankyouImg.Visibility = Visibility.Hidden;
                btnBrandThankyouImg.Visibility = Visibility.Hidden;
                textTitleName.IsEnabled = false;
            }

            listFileOpen = false;
        }

        /// <summary>
        /// This mirrors radioATMImage_Checked for brand mode. The logo is hidden, the brand slots
        /// are shown, and the title box is enabled so BRANDNAME can be edited.
        /// </summary>
        private void radioBrandImage_Checked(object sender, RoutedEventArgs e)
        {
            if( chkLogoImg != null )
            { 
                chkLogoImg.Visibility = Visibility.Hidden;
                textblockLogoImg.Visibility = Visibility.Hidden;
                btnLogoImg.Visibility = Visibility.Hidden;

                chkBrandTransactionImg.Visibility = Visibility.Visible;
                textblockBrandTransactionImg.Visibility = Visibility.Visible;
                btnBrandTransactionImg.Visibility = Visibility.Visible;

                chkBrandThankyouImg.Visibility = Visibility.Visible;
                textblockBrandThankyouImg.Visibility = Visibility.Visible;
                btnBrandThankyouImg.Visibility = Visibility.Visible;
                textTitleName.IsEnabled = true;
            }

            listFileOpen = false;
        }
        
        /// <summary>
        /// Calls MakeBinfile.MakeImageBin, which takes no list path from this form.
        /// </summary>
        private void ButtonMake_Click(object sender, RoutedEventArgs e)
        {
            MakeBinfile makebin = new MakeBinfile();

            int model;
            string lstFilename, binFile;

            makebin.MakeImageBin( out model, out binFile, out lstFilename );

        }


        /// <summary>
        /// Lets the user pick an existing package file and a target folder, then copies the file
        /// with the ACU5 layout. A null path from SelectBinFile stops here. The browser's folder is
        /// passed to BinFileCopy as it is.
        /// </summary>
        private void ButtonFileUpdate_Click(object sender, RoutedEventArgs e)
        {
            MakeBinfile bf = new MakeBinfile();
            string binPath;

            // bin file select
            bf.SelectBinFile( out binPath );

            if (binPath != null)
            {
                System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();

                fd.RootFolder = Environment.SpecialFolder.MyComputer;
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    BinFileCopy(binPath, fd.SelectedPath, ACUVersion.ACU5 );
                }
            }
        }

        /*
         * Copy TXMB.exe file
         */
        private void TXMBExeFileCopy( string targetPath, ACUVersion version)
        {
            // Copies TxMB.exe into targetPath from the ACU5 or ACU6 folder beside the running
            // program, replacing any existing copy. targetPath is joined without a separator, so
            // it must end in a backslash. A missing source throws, and the callers catch this and
            // show a message.
            string curPath = "";

            if (version == ACUVersion.ACU5)
            {
                // The program's folder is found from the main module path of the current process.
                curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\ACU5\\";
            }
            else
            {
                curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\ACU6\\";
            }
            string fileName = "TxMB.exe";

            string srcFilePath = curPath + fileName;
            string dstFilePath = targetPath + fileName;

            System.IO.File.Copy(srcFilePath, dstFilePath, true);
        }

        /// <summary>
        /// Works like TXMBExeFileCopy for update.acu, but takes the file from the program's own
        /// folder for both versions.
        /// </summary>
        private void UpdateACUFileCopy(string targetPath)
        {
            string curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\";
            string fileName = "update.acu";

            string srcFilePath = curPath + fileName;
            string dstFilePath = targetPath + fileName;

            System.IO.File.Copy(srcFilePath, dstFilePath, true);
        }

        /// <summary>
        /// The ACU5 layout puts the binary at the root of the target, and ACU6 puts it under an APP
        /// folder. The target path is joined without a separator, so it must end in a backslash, as
        /// a drive root like "E:\" does. A failed copy shows its message and returns false.
        /// </summary>
        private bool BinFileCopy(string binPath, string targetPath, ACUVersion version)
        {
            try
            {
                // Only the file name of binPath is kept for the target; for example,
                // "D:\out\img.bin" copied to "E:\" becomes "E:\img.bin".
                FileInfo fi = new FileInfo(binPath);
                string file = binPath;

                string dstFilePath;

                //Select Version 
                if (version == ACUVersion.ACU5)
                {
                    dstFilePath = targetPath + fi.Name;
                }
                else if (version == ACUVersion.ACU6)
                {
                    // The APP folder is created when missing so the copy has a place to go.
                    string appPath = targetPath + "APP\\";
                    if (!System.IO.Directory.Exists(appPath))
                    {
                        System.IO.Directory.CreateDirectory(appPath);
                    }
                    dstFilePath = appPath + fi.Name;
                }
                else
                {
                    MessageBox.Show("ACU Version Check.");
                    return false;
                }

                Console.WriteLine(dstFilePath);

                if (System.IO.File.Exists(dstFilePath))
                {
                    MessageBoxResult m2 = MessageBox.Show(dstFilePath + " already exits. Do you want to replace it?", "", MessageBoxButton.YesNo);

                    // Answering No keeps the existing file and still returns true, so callers go
                    // on to copy the other files as they would after a successful copy.
                    if (m2 == MessageBoxResult.No) return true;

                }

                // Overwrite is allowed here because the user has agreed to replace the file or
                // there was no file.
                System.IO.File.Copy(file, dstFilePath, true);
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Saves the list, builds from it, then copies the result to a folder chosen in a browser
        /// with the ACU5 layout. A failed save or build shows a message and stops.
        /// </summary>
        private void ButtonMakeUpdateFile_Click(object sender, RoutedEventArgs e)
        {
            string filename;
            string binFile;

            bool res = SaveListFile(out filename);

            if (res == false)
            {
                MessageBox.Show("List File Save Fail");
                return;
            }

            // Make .BIN file
            int model;
            string lstFilename;
            MakeBinfile bf = new MakeBinfile();

            res = bf.MakeImageBinList(out model, out binFile, out lstFilename, filename );
            if (res == false)
            {
                MessageBox.Show("BIN File Save Fail");
                return;
            }

            Console.WriteLine("binPath : " + binFile);

            if (binFile != null)
            {
                System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();

                fd.RootFolder = Environment.SpecialFolder.MyComputer;
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    BinFileCopy( binFile, fd.SelectedPath, ACUVersion.ACU5 );
                }
            }

        }

        /// <summary>
        /// Prepares a removable drive with an existing package. The user picks a drive and a
        /// package, may choose to empty the drive, and then the package, TxMB.exe and update.acu
        /// are copied with the ACU5 layout and the drive folder is opened. Only drives that are
        /// ready and reported as removable are offered, and the dialog's ReturnValue1 is used as
        /// the target path.
        /// </summary>
        private void MenuItemUpdateACU5_Click(object sender, RoutedEventArgs e)
        {

            var removableDrives = DriveInfo.GetDrives().Where(drive => drive.IsReady && drive.DriveType == DriveType.Removable);
            List<DriveInfo> removableDrives_rst = removableDrives.ToList();

            string dirPath;

            DriveSelect ds = new DriveSelect(removableDrives_rst);
            bool? rst = ds.ShowDialog();

            // The dialog is shown even with an empty drive list. The count check below then stops
            // if no drive was offered.
            if (rst == true)
            {
                Console.WriteLine("result : " + ds.ReturnValue1);

                dirPath = ds.ReturnValue1;

                ds.Close();
            }
            else
            {
                Console.WriteLine("result : " + ds.ReturnValue1);

                dirPath = ds.ReturnValue1;

                ds.Close();
                return;
            }

            // 장치가 없는 경우
            if (removableDrives_rst.Count == 0)
            {
                return;
            }

            // bin file select
            MakeBinfile bf = new MakeBinfile();
            string binPath;
            bf.SelectBinFile( out binPath );
            if (binPath == null) return;

            // folder delete
            DirectoryInfo d = new DirectoryInfo(dirPath);
            // Yes deletes every top-level folder, with its contents, and every top-level file in
            // the target. No keeps them, and the copy still goes on.
            if (d.Exists)
            {
                // Delete
                if (MessageBox.Show(d.FullName + " Are you want to delete the drive? Yes? No? ", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    foreach (DirectoryInfo subDir in d.GetDirectories())
                    {
                        subDir.Delete(true);
                    }
                    foreach (FileInfo file in d.GetFiles())
                    {
                        file.Delete();
                    }
                }
            }

            // A failed package copy stops before the helper files. A missing TxMB.exe or
            // update.acu is reported, and the remaining steps still run.
            if (!BinFileCopy(binPath, dirPath, ACUVersion.ACU5)) return;

            try
            {
                TXMBExeFileCopy(dirPath, ACUVersion.ACU5);
            }
            catch
            {
                MessageBox.Show("TXMB.exe File not exist");
            }

            try
            {
                UpdateACUFileCopy(dirPath);
            }
            catch
            {
                MessageBox.Show("update.acu File not exist");
            }

            try
            {
                // Opens the target through the shell so its new contents can be seen; errors here
                // are ignored.
                System.Diagnostics.Process.Start( dirPath );
            }
            catch
            {

            }

            return;
        }

  
        /// <summary>
        /// Runs the whole update in one step. It checks that images are selected, saves the list
        /// unless the form still matches the current list, and builds the package. Then it picks a
        /// removable drive, empties it, asks for the ACU layout, and copies the package and
        /// update.acu. Unlike the menu versions, cancelling the empty-drive prompt aborts the
        /// update, and TxMB.exe is not copied.
        /// </summary>
        private void ConvertImageUpLoad()
        {

            string filename = "";
            bool flg = true;

            //이미지 선택되어 있는지 check
            if (radioATMImage.IsChecked == true)
            {
                // This is the same first test as in checkValidImage, kept only as a flag, so it
                // neither unticks slots nor sets message text.
                if ((chkAdv0.IsChecked == false) &&
                    (chkAdv1.IsChecked == false) &&
                    (chkAdv2.IsChecked == false) &&
                    (chkAdv3.IsChecked == false) &&
                    (chkAdv4.IsChecked == false) &&
                    (chkAdv5.IsChecked == false) &&
                    (chkAdv6.IsChecked == false) &&
                    (chkAdv7.IsChecked == false) &&
                    (chkAdv8.IsChecked == false) &&
                    (chkLogoImg.IsChecked == false) )
                {
                    flg = false;
                }
            }
            else
            {
                if ((chkAdv0.IsChecked == false) &&
                   (chkAdv1.IsChecked == false) &&
                   (chkAdv2.IsChecked == false) &&
                   (chkAdv3.IsChecked == false) &&
                   (chkAdv4.IsChecked == false) &&
                   (chkAdv5.IsChecked == false) &&
                   (chkAdv6.IsChecked == false) &&
                   (chkAdv7.IsChecked == false) &&
                   (chkAdv8.IsChecked == false) &&
                   (chkBrandTransactionImg.IsChecked == false) &&
                   (chkBrandThankyouImg.IsChecked == false)
                   )
                {
                    flg = false;
                }
            }

            // Image 파일 선택 확인
            if( flg == false )
            {
                MessageBox.Show("Please open Image file.");
                return;
            }

            // check list file ( 열기 > 저장 > .bin 만들기 )
            // If not get file name, save first & make .bin file
            flg = true;
            // When the form still matches the opened or saved list, the package is built from
            // openFilename with no save dialog, for example when a list is opened and the button
            // is pressed right away. Any edit since then forces a save first.
            if (listFileOpen == false)
            {
                flg = SaveListFile(out filename);

                if (flg == false)
                {
                    MessageBox.Show("List File Save Fail");
                    return;
                }
            }
            else
            {
                filename = openFilename;
            }

            // Make image .bin file
            int model;
            string lstFilename, binFile;
            MakeBinfile bf = new MakeBinfile();

            flg = bf.MakeImageBinList(out model, out binFile, out lstFilename, filename );
            if (flg == false)
            {
                MessageBox.Show("BIN File Save Fail");
                return;
            }

            try
            {
                if (binFile != null)
                {
                    var removableDrives = DriveInfo.GetDrives().Where(drive => drive.IsReady && drive.DriveType == DriveType.Removable);
                    List<DriveInfo> removableDrives_rst = removableDrives.ToList();

                    string dirPath;

                    DriveSelect ds = new DriveSelect(removableDrives_rst);
                    bool? rst = ds.ShowDialog();

                    if (rst == true)
                    {
                        dirPath = ds.ReturnValue1;
                        ds.Close();
                    }
                    else
                    {
                        dirPath = ds.ReturnValue1;
                        ds.Close();
                        return;
                    }

                    // 장치가 없는 경우
                    if (removableDrives_rst.Count == 0)
                    {
                        return;
                    }

                    // Folder check and delete
                    DirectoryInfo d = new DirectoryInfo(dirPath);
                    // OK empties the drive root, including every subfolder. Cancel ends the whole
                    // update with nothing copied.
                    if (d.Exists)
                    {
                        // Delete

                        if (MessageBox.Show("All Files in " + d.FullName + " drive will be deleted ! ", "", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {

                            foreach (DirectoryInfo subDir in d.GetDirectories())
                            {
                                subDir.Delete(true);
                            }
                            foreach (FileInfo file in d.GetFiles())
                            {
                                file.Delete();
                            }
                        }
                        else
                        {
                            return;
                        }
                    }

                    // Only the exact string "ACU5" picks the ACU5 layout; any other value selects
                    // ACU6, which puts the package under APP.
                    VersionType vt = new VersionType();
                    vt.ShowDialog();
                    string strVersion;
                    strVersion = vt.ReturnValue1;
                    if (strVersion == "ACU5")
                    {
                        if (!BinFileCopy(binFile, dirPath, ACUVersion.ACU5)) return;
                    }
                    else
                    {
                        if (!BinFileCopy(binFile, dirPath, ACUVersion.ACU6)) return;
                    }

                    // update.acu file copy
                    try
                    {
                        UpdateACUFileCopy(dirPath);
                    }
                    catch
                    {
                        MessageBox.Show("update.acu File not exist");
                    }

                    // The success message follows the package copy even when update.acu was
                    // missing, whose own message has already been shown.
                    MessageBox.Show("File Copy Sucess !");
                }
            }
            catch(Exception eee)
            {
                // Any other exception in the drive and copy steps is shown in full.
                MessageBox.Show( eee.ToString() );
            }
        }

        private void MenuItemMakeFileUpdateACU5_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Follows the same flow as MenuItemUpdateACU5_Click, but with the ACU6 layout, which puts
        /// the package under APP, and with TxMB.exe taken from the ACU6 folder.
        /// </summary>
        private void MenuItemUpdateACU6_Click(object sender, RoutedEventArgs e)
        {
            var removableDrives = DriveInfo.GetDrives().Where(drive => drive.IsReady && drive.DriveType == DriveType.Removable);
            List<DriveInfo> removableDrives_rst = removableDrives.ToList();

            string dirPath;

            DriveSelect ds = new DriveSelect(removableDrives_rst);
            bool? rst = ds.ShowDialog();

            if (rst == true)
            {
                dirPath = ds.ReturnValue1;
                ds.Close();
            }
            else
            {
                dirPath = ds.ReturnValue1;
                ds.Close();
                return;
            }

            // 장치가 없는 경우
            if (removableDrives_rst.Count == 0)
            {
                return;
            }

            // bin file select
            MakeBinfile bf = new MakeBinfile();
            string binPath;
            bf.SelectBinFile( out binPath );
            if (binPath == null) return;


            // folder delete
            DirectoryInfo d = new DirectoryInfo(dirPath);
            if (d.Exists)
            {
                // Delete

                if (MessageBox.Show("Are you want to delete  " + dirPath + "  drive? Yes? No? ", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    foreach (DirectoryInfo subDir in d.GetDirectories())
                    {
                        subDir.Delete(true);
                    }
                    foreach (FileInfo file in d.GetFiles())
                    {
                        file.Delete();
                    }
                }
            }

            if (!BinFileCopy(binPath, dirPath, ACUVersion.ACU6)) return;


            try
            {
                TXMBExeFileCopy(dirPath, ACUVersion.ACU6);
            }
            catch
            {
                MessageBox.Show("TXMB.exe File not exist");
            }

            try
            {
                UpdateACUFileCopy(dirPath);
            }
            catch
            {
                MessageBox.Show("update.acu File not exist");
            }

            try
            {
                System.Diagnostics.Process.Start(dirPath);
            }
            catch
            {

            }

            return;
        }

        /// <summary>
        /// Saves the list and builds the package, then prepares a removable drive with the ACU6
        /// layout: the drive may be emptied, then the package, TxMB.exe and update.acu are copied
        /// and the folder is opened. If the drive dialog is cancelled or no drive is offered, the
        /// method ends after the list and package have already been written.
        /// </summary>
        private void MenuItemMakeFileUpdateACU6_Click(object sender, RoutedEventArgs e)
        {
            // make .bin file
            string filename;
            bool res = SaveListFile(out filename);
            if (res == false)
            {
                MessageBox.Show("List File Save Fail");
                return;
            }

            // Make .BIN file
            int model;
            string lstFilename, binFile;
            MakeBinfile bf = new MakeBinfile();
            res = bf.MakeImageBinList(out model, out binFile, out lstFilename, filename );
            if (res == false)
            {
                MessageBox.Show("BIN File Save Fail");
                return;
            }


            if (binFile != null)
            {
                var removableDrives = DriveInfo.GetDrives().Where(drive => drive.IsReady && drive.DriveType == DriveType.Removable);
                List<DriveInfo> removableDrives_rst = removableDrives.ToList();

                string dirPath;

                DriveSelect ds = new DriveSelect(removableDrives_rst);
                bool? rst = ds.ShowDialog();

                if (rst == true)
                {
                    dirPath = ds.ReturnValue1;
                    ds.Close();
                }
                else
                {
                    dirPath = ds.ReturnValue1;
                    ds.Close();
                    return;
                }

                // 장치가 없는 경우
                if (removableDrives_rst.Count == 0)
                {
                    return;
                }

                // folder delete
                DirectoryInfo d = new DirectoryInfo(dirPath);
                if (d.Exists)
                {
                    // Delete

                    if (MessageBox.Show("Are you want to delete " + d.FullName + " drive? Yes? No? ", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        foreach (DirectoryInfo subDir in d.GetDirectories())
                        {
                            subDir.Delete(true);
                        }
                        foreach (FileInfo file in d.GetFiles())
                        {
                            file.Delete();
                        }
                    }
                }

                // The helper copies below run even when the user declined to empty the drive.
                if (!BinFileCopy(binFile, dirPath, ACUVersion.ACU6)) return;
                try
                {
                    TXMBExeFileCopy(dirPath, ACUVersion.ACU6);
                }
                catch
                {
                    MessageBox.Show("TXMB.exe File not exist");
                }

                try
                {
                    UpdateACUFileCopy(dirPath);
                }
                catch
                {
                    MessageBox.Show("update.acu File not exist");
                }

                try
                {
                    System.Diagnostics.Process.Start(dirPath);
                }
                catch
                {

                }
                return;
            }

        }
        
        /// <summary>
        /// This button runs ConvertImageUpLoad.
        /// </summary>
        private void ConvertUpdate_Button_Click(object sender, RoutedEventArgs e)
        {
            ConvertImageUpLoad();
        }


        /// <summary>
        /// The title is written as BRANDNAME, so any edit marks the form as differing from the
        /// saved list. This also fires while a list is opened, and the open routine sets the flag
        /// back afterwards.
        /// </summary>
        private void textTitleName_TextChanged(object sender, TextChangedEventArgs e)
        {
            listFileOpen = false;
        }

        private void MenuItemAboutWindow_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow about = new AboutWindow();
            about.ShowDialog();
        }

        /// <summary>
        /// The EMV box chooses between the CENTER0 and CENTER10 keys, so a click changes the saved
        /// list. Click is raised by user action, not by the open routine setting IsChecked in code.
        /// </summary>
        private void chkEMVType_Click(object sender, RoutedEventArgs e)
        {
            listFileOpen = false;
        }
        /// <summary>
        /// Holds one path for each slot: the nine picture slots, the logo and the two brand slots.
        /// It also holds the size limits used by loading and validation. A path may be null or
        /// empty, and checkValidImage treats both as no file. imgList is a struct field, so
        /// handlers change its members in place through the field.
        /// </summary>
        public struct IMAGE_NAME
        {
            public string strAdv0File;
            public string strAdv1File;
            public string strAdv2File;
            public string strAdv3File;
            public string strAdv4File;
            public string strAdv5File;
            public string strAdv6File;
            public string strAdv7File;
            public string strAdv8File;
            public string strLogoFile;
            public string strBrandTransactionFile;
            public string strBrandThankyouFile;

            /// <summary>
            /// Limit for the picture and brand slots, set for each model in
            /// cboScrType_SelectionChanged.
            /// </summary>
            public int maxResX;
            public int maxResY;

            /// <summary>
            /// Limit for the logo, set only in the constructor.
            /// </summary>
            public int maxLogoResX;
            public int maxLogoResY;

        }

        /// <summary>
        /// Shared by every handler above. The constructor sets only the limits, and Reset and
        /// cboScrType_Change_Reset set the paths to empty strings.
        /// </summary>
        public IMAGE_NAME imgList = new IMAGE_NAME();

        /// <summary>
        /// Selects the target layout in BinFileCopy (drive root or APP folder) and the TxMB.exe
        /// source folder in TXMBExeFileCopy.
        /// </summary>
        public enum ACUVersion : int
        {
            ACU5 = 0, ACU6 = 1
        };

        
    }
}
