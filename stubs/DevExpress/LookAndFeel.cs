// Stand-in for the DevExpress WinForms controls, written on System.Windows.Forms.
namespace DevExpress.LookAndFeel
{
    /// <summary>
    /// Holds the name of the chosen skin. The stand-in draws nothing with it; it only keeps the name.
    /// </summary>
    public class UserLookAndFeel
    {
        UserLookAndFeel()
        {
        }

        /// <summary>The application-wide look and feel.</summary>
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        /// <summary>The skin name last passed to <see cref="SetSkinStyle"/>.</summary>
        public string SkinName { get; private set; }

        /// <summary>Stores the skin name.</summary>
        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
        }
    }
}
