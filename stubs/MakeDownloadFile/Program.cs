// Stand-in for the maker's packer MakeDownloadFile.exe, which can't be had here. It packs the files
// that MakeFile.ini lists into ACE.BIN beside it: for each line, in order, the package path, the
// file's length and its bytes. Not the maker's file format.
using System;
using System.IO;

namespace MakeDownloadFile
{
   class Program
   {
      static int Main()
      {
         // The builders start it in their staging folder, GenRmsPro\BIN.
         string dir_ = Directory.GetCurrentDirectory();
         string[] entries_ = File.ReadAllLines(Path.Combine(dir_, "MakeFile.ini"));

         // Each file is staged under the part of its package path after the last backslash,
         // such as "Common\Img4SCR\Center0.jpg" as "Center0.jpg".
         string[] files_ = new string[entries_.Length];
         for (int i = 0; i < entries_.Length; i++) {
            files_[i] = Path.Combine(dir_, entries_[i].Substring(entries_[i].LastIndexOf('\\') + 1));
            if (!File.Exists(files_[i])) {
               Console.Error.WriteLine("MakeDownloadFile: " + files_[i] + " not found");
               return 1;
            }
         }

         using (BinaryWriter bw_ = new BinaryWriter(File.Create(Path.Combine(dir_, "ACE.BIN")))) {
            for (int i = 0; i < entries_.Length; i++) {
               byte[] data_ = File.ReadAllBytes(files_[i]);
               bw_.Write(entries_[i]);
               bw_.Write(data_.Length);
               bw_.Write(data_);
            }
         }
         return 0;
      }
   }
}
