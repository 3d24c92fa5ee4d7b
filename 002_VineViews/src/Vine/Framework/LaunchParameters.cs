using System;

namespace Vine.Framework
{
    /// <summary>
    /// The page a launch from a secondary tile opens once the user is signed in.
    /// </summary>
    public class LaunchParameters
    {
        public Type PageType { get; set; }

        public object Parameter { get; set; }

        public void Navigate()
        {
            App.RootFrame.Navigate(PageType, Parameter);
        }
    }
}
