using System.Windows;

namespace XQSimpleTranslation
{
    public partial class App : Application
    {
    }
}
