// Stand-in for Microsoft.AppCenter.Crashes: a file attached to a tracked error.
using System.Text;

namespace Microsoft.AppCenter.Crashes
{
    public class ErrorAttachmentLog
    {
        private ErrorAttachmentLog(string fileName, string contentType, byte[] data)
        {
            FileName = fileName;
            ContentType = contentType;
            Data = data;
        }

        public string FileName { get; }

        public string ContentType { get; }

        public byte[] Data { get; }

        /// <summary>
        /// Only a text factory exists here; the real class can also build binary attachments.
        /// </summary>
        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName)
        {
            return new ErrorAttachmentLog(fileName, "text/plain", Encoding.UTF8.GetBytes(text ?? string.Empty));
        }
    }
}
