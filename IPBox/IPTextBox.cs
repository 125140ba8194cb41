/*
 * Shows a dotted IPv4 address as text and gives it back only when it has four decimal parts from 0
 * to 255.
 */
using System.Globalization;
using System.Windows.Forms;

namespace IPBox
{
    /// <summary>
    /// IP 地址输入框：显示一个点分 IPv4 地址，并取回输入的地址
    /// </summary>
    public class IPTextBox : TextBox
    {
        /// <summary>
        /// 输入框的类型
        /// </summary>
        public enum TextBoxType
        {
            IP
        }

        public TextBoxType textBoxType { get; set; }

        /// <summary>
        /// 显示地址
        /// </summary>
        public void InPutStrIPorMask(string str)
        {
            Text = str;
        }

        /// <summary>
        /// 返回输入的地址；不是合法的点分 IPv4 地址时返回 ""
        /// </summary>
        public string OutPutStrIPorMask()
        {
            string str = Text.Trim();
            // Split keeps empty parts, so "1..2.3" yields an empty part that fails below, and a
            // trailing dot yields five parts.
            string[] parts = str.Split('.');
            if (parts.Length != 4)
                return "";
            foreach (string part in parts)
            {
                byte b;
                if (part.Length == 0 || part.Length > 3 || !byte.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out b))
                    return "";
            }
            return str;
        }
    }
}
