/*
 * Checks StringHis ordering against a real history file in the user's Documents folder: the newest
 * put comes first, and a repeated put moves the item to the front without duplicating it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace ImagePack.Tests
{
   public class StringHisTests : IDisposable
   {
      const string HisName = "StringHisTests.his";

      // Each test starts from no history file and leaves none.
      public StringHisTests()
      {
         // Calling Dispose here clears a file left behind by an earlier run that stopped before
         // cleanup.
         Dispose();
      }

      public void Dispose()
      {
         // On .NET Framework File.Delete throws when the GenRmsPro folder doesn't exist yet.
         string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "GenRmsPro", HisName);
         if (File.Exists(path)) {
            File.Delete(path);
         }
      }

      [Fact]
      public void ItemPutLastComesBackFirst()
      {
         StringHis.PutItem(HisName, "C:\\Images\\Old");
         StringHis.PutItem(HisName, "C:\\Images\\New");

         Assert.Equal(new List<string> { "C:\\Images\\New", "C:\\Images\\Old" }, StringHis.GetItems(HisName));
      }

      [Fact]
      public void ItemPutAgainMovesToFrontOnce()
      {
         StringHis.PutItem(HisName, "A");
         StringHis.PutItem(HisName, "B");
         // Before this call the file holds B, A; PutItem removes A and reinserts it at index 0,
         // giving A, B.
         StringHis.PutItem(HisName, "A");

         Assert.Equal(new List<string> { "A", "B" }, StringHis.GetItems(HisName));
      }
   }
}
