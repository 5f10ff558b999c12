namespace ImagePack
{
   public partial class AboutWindow
   {
      public AboutWindow()
      {
         InitializeComponent();
         // The main window's title holds the program's name and version.
         labelTitle.Content = System.Windows.Application.Current.MainWindow.Title;
      }

      private void buttonOK_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         Close();
      }
   }
}
