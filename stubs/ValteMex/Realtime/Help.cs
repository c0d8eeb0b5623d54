// Stand-in for the maker's help viewer, called as Help.DisplayTopic(topic). The product's help
// file is not part of this build, so the viewer logs the topic and shows its name in a message
// box instead of opening a help window. It lives in the namespace ValteMex so that code inside
// ValteMex.* finds it before System.Windows.Forms.Help.
using System.Windows.Forms;

namespace ValteMex
{
    public static class Help
    {
        private static readonly ValteMex.Logging.Log __log = new ValteMex.Logging.Log(typeof(Help));

        public static void DisplayTopic(string topic)
        {
            __log.InfoFormat("Help topic requested: {0}", topic);
            MessageBox.Show(
                "The help for this topic is not installed:\n\n" + topic,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
}
