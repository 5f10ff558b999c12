/*
 * Lets the user pick a drive from a list and keeps that list current while the dialog is open. The
 * constructor fills the box from the caller's list and starts a polling thread. Once a second that
 * thread gathers the ready removable drives. When their names or order differ from DriveList, it
 * rebuilds both DriveList and the box on the box's dispatcher thread. OK reads ReturnValue1 from
 * DriveList at the box's selected index, so the two must stay in the same order, and closing the
 * window aborts the poller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using System.Threading;

namespace ImagePack
{
   public partial class DriveSelect
   {
      /// <summary>
      /// Root name of the chosen drive, such as "E:\", after OK. Cancel sets it to an empty string,
      /// and OK with an empty box leaves it unassigned.
      /// </summary>
      public string ReturnValue1;
      List<DriveInfo> DriveList =new List<DriveInfo>();

      private Thread t1 = null;

      public DriveSelect(List<DriveInfo> list_)
      {
         InitializeComponent();
         DriveInfoView(list_);
      }

      private void DriveInfoView(List<DriveInfo> list_)
      {
         try{
            DriveList = list_;

            for (int i =0; i < DriveList.Count; i++) {
               // Each row is "Name  VolumeLabel", so row i always describes DriveList[i].
               DriveInfolistBox.Items.Add(DriveList[i].Name + "  " + DriveList[i].VolumeLabel);
            }
            if (DriveInfolistBox.Items.Count > 0) {
               DriveInfolistBox.SelectedIndex = 0;
            }

            //스레드 사용
            t1 = new Thread(refreshDrive);
            t1.Start();
         } catch (Exception x) {
            System.Windows.Forms.MessageBox.Show(x.ToString());
         }
      }


      private void buttonOK_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         DialogResult = true;
         if (DriveInfolistBox.Items.Count == 0) return;
         ReturnValue1 = DriveList[DriveInfolistBox.SelectedIndex].Name;
      }

      private void buttonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         DialogResult = false;
         ReturnValue1 = "";
      }

      private void refreshDrive()
      {
         try{
            while (true) {
               IEnumerable<DriveInfo> tmpDriveList_ = DriveInfo.GetDrives().Where(drive => drive.IsReady == true && drive.DriveType == DriveType.Removable);
               List<DriveInfo> newDriveList_ = new List<DriveInfo>(tmpDriveList_);
               // Names are compared in order only. A relabelled drive in the same slot causes no
               // rebuild, while E:\,F:\ against E:\ differs in count and rebuilds the box.
               if (!CompareLists(DriveList, newDriveList_)) {
                  // The list changes on the box's thread together with the box, so OK never
                  // indexes a list the box doesn't show yet. A drive removed while its label is
                  // read leaves the loop running, and the next poll rebuilds the box.
                  try{
                     UpdateDriveList(newDriveList_);
                  } catch (IOException) {
                  }
               }
               Thread.Sleep(1000);
            }
         } catch {
         }
      }

      public bool CompareLists(List<DriveInfo> list1, List<DriveInfo> list2)
      {
         if (list1.Count != list2.Count)
            return false;
         for (int i =0; i < list1.Count; i++) {
            if (list1[i].Name != list2[i].Name)
               return false;
         }
         return true;
      }

      private void UpdateDriveList(List<DriveInfo> list_)
      {
         if (DriveInfolistBox.Dispatcher.CheckAccess()) {
            UpdateUI(list_);
         } else {
            DriveInfolistBox.Dispatcher.Invoke(new Action(() => UpdateUI(list_)));
         }
      }

      private void UpdateUI(List<DriveInfo> list_)
      {
         DriveList = list_;
         DriveInfolistBox.Items.Clear();
         foreach (DriveInfo drive in DriveList) {
            DriveInfolistBox.Items.Add(drive.Name + "  " + drive.VolumeLabel);
         }

         if (DriveInfolistBox.Items.Count > 0) {
            DriveInfolistBox.SelectedIndex = 0;
         }
      }

      private void Window_Closed(object sender, EventArgs e)
      {
         t1.Abort();
      }

   }
}
