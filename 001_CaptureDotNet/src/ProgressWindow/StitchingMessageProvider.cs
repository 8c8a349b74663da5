/*
 * Picks a rotating message and emoji for the stitching progress window from a JSON file in a
 * Messages folder next to the assembly. The file maps two-letter language codes to arrays of
 * Image/Text objects, and the current UI language selects the array. A registry counter chooses
 * the entry and is advanced on every call that reads non-empty content, even when no entries
 * match. A missing, unreadable or empty file leaves both outputs null and the counter unchanged.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SnagitCommonDotNet.Registry;

namespace CaptureDotNet.ProgressWindow
{
    /// <summary>
    /// One JSON entry: Image is the emoji string the wrapper passes to GetEmoji, and Text is the
    /// progress message.
    /// </summary>
    internal class Message
    {
        public string Image { get; set; }
        public string Text { get; set; }
    }

    internal class StitchingMessageProvider : IMessageProvider
    {
        private const string MessagesFolder = "Messages";
        private const string StitchingJsonFile = "Stitching.json";

        public void GetMessageAndEmoji(out string message, out string emoji)
        {
            message = null;
            emoji = null;

            int i = RegistryConfig.GetValue(RegItems.SnagitRecorderPanoMessageIndex);
            string content = null;

            try
            {
                var fileFullPath = GetFullPath(StitchingJsonFile);

                if (string.IsNullOrEmpty(fileFullPath) || !File.Exists(fileFullPath))
                {
                    return;
                }

                content = File.ReadAllText(fileFullPath);
            }
            catch
            {
            }

            if (string.IsNullOrEmpty(content))
            {
                return;
            }

            var messages = ParseMessages(content, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);

            if (messages != null && messages.Length >= 1)
            {
                // The counter wraps over the entries; for example, a counter of 7 with 3 entries
                // picks index 1.
                message = messages[i % messages.Length]?.Text;
                emoji = messages[i % messages.Length]?.Image;
            }

            RegistryConfig.SetValue(RegItems.SnagitRecorderPanoMessageIndex, i + 1);
        }

        /// <summary>
        /// Returns null when the assembly's folder cannot be found.
        /// </summary>
        private static string GetFullPath(string filename)
        {
            var assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return string.IsNullOrEmpty(assemblyDirectory) ? null : Path.Combine(assemblyDirectory, MessagesFolder, filename);
        }

        internal static Message[] ParseMessages(string content, string language)
        {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(language))
            {
                return null;
            }

            try
            {
                // A missing language key gives null, so callers see no messages for that language.
                var langMessages = JObject.Parse(content)[language]?.ToObject<Message[]>();
                // Null entries are dropped so the index only lands on real entries.
                return langMessages?.Where(item => item != null).ToArray();
            }
            catch (JsonReaderException)
            {
                return null;
            }
            catch (JsonSerializationException)
            {
                return null;
            }
        }
    }
}
