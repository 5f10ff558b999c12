using System.Windows;

namespace ImagePack
{
   public partial class App : Application
   {
   }
}
