using System;
using System.Collections.Generic;
using System.IO;

namespace ImagePack
{
   /// <summary>
   /// Remembers short histories, such as the last folders the dialogs used. Each history is a
   /// plain text file in Documents\GenRmsPro named by the caller, one item a line, newest first.
   /// </summary>
   public static class StringHis
   {
      /// <summary>
      /// A history that was never written makes File.ReadAllLines throw; the callers catch that.
      /// </summary>
      public static List<string> GetItems(string name)
      {
         return new List<string>(File.ReadAllLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "GenRmsPro", name)));
      }

      public static void PutItem(string name, string item)
      {
         // Open calls this outside any try, so the folder is made when missing.
         String DirPath_ = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "GenRmsPro");
         Directory.CreateDirectory(DirPath_);

         String HisFile_ = Path.Combine(DirPath_, name);
         List<string> items_ = File.Exists(HisFile_) ? GetItems(name) : new List<string>();
         // An older copy of the same item is dropped, so each item stands once.
         items_.Remove(item);
         items_.Insert(0, item);
         File.WriteAllLines(HisFile_, items_);
      }
   }
}
