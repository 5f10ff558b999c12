namespace ImagePack
{
   /// <summary>
   /// Asks which ACU layout Convert copies the package in. ReturnValue1 stays unset when the
   /// dialog is closed without a choice.
   /// </summary>
   public partial class VersionType
   {
      public string ReturnValue1;

      public VersionType()
      {
         InitializeComponent();
      }

      private void buttonACU5_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         ReturnValue1 = "ACU5";
         DialogResult = true;
      }

      private void buttonACU6_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         ReturnValue1 = "ACU6";
         DialogResult = true;
      }
   }
}
