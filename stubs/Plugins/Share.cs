// Stand-in for Xam.Plugin.Share (not served here): the share sheet and the clipboard print the text
// they are given on standard output, the stand-in device's screen.
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }
}

namespace Plugin.Share
{
    public class CrossShare
    {
        public static CrossShare Current { get; } = new CrossShare();

        public Task<bool> Share(ShareMessage message)
        {
            Console.WriteLine("Share: " + message.Text);
            return Task.FromResult(true);
        }

        public Task<bool> SetClipboardText(string text, string label = null)
        {
            Console.WriteLine("Clipboard: " + text);
            return Task.FromResult(true);
        }
    }
}
