namespace SharpAccessory.VisualComponents
{
    using System.Windows.Forms;
    using MessageBox = System.Windows.Forms.MessageBox;

    /// <summary>
    ///     Shows a message with custom definitions.
    /// </summary>
    public static class MB
    {
        /// <summary>
        ///     Shows a yes/no message with an asterisk icon and an "Accessory"-title.
        /// </summary>
        /// 
        /// <param name="text">
        ///     The message text to display.
        /// </param>
        /// 
        /// <returns>
        ///     One of the <see cref="System.Windows.Forms.DialogResult"/> values.
        /// </returns>
        public static DialogResult Asterisk(string text)
        {
            // Returns DialogResult.Yes or DialogResult.No. It shares the Asterisk icon with Info
            // but asks a question instead of informing.
            return MessageBox.Show(text, Accessory.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        ///     Shows an error message with an "Accessory"-title.
        /// </summary>
        /// 
        /// <param name="text">
        ///     The message text to display.
        /// </param>
        /// 
        /// <returns>
        ///     One of the <see cref="System.Windows.Forms.DialogResult"/> values.
        /// </returns>
        public static DialogResult Error(string text)
        {
            // Hand is the same icon value as MessageBoxIcon.Error. Only an OK button is shown, so
            // the result is OK.
            return MessageBox.Show(text, Accessory.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        ///     Shows an info message with an "Accessory"-title.
        /// </summary>
        /// 
        /// <param name="text">
        ///     The message text to display.
        /// </param>
        /// 
        /// <returns>
        ///     One of the <see cref="System.Windows.Forms.DialogResult"/> values.
        /// </returns>
        public static DialogResult Info(string text)
        {
            // Same icon as Asterisk, but with only an OK button.
            return MessageBox.Show(text, Accessory.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        ///     Shows a question message with an "Accessory"-title.
        /// </summary>
        /// 
        /// <param name="text">
        ///     The message text to display.
        /// </param>
        /// 
        /// <returns>
        ///     One of the <see cref="System.Windows.Forms.DialogResult"/> values.
        /// </returns>
        public static DialogResult Question(string text)
        {
            // Returns DialogResult.Yes or DialogResult.No.
            return MessageBox.Show(text, Accessory.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        ///     Shows a message with an "Accessory"-title.
        /// </summary>
        /// 
        /// <param name="text">
        ///     The message text to display.
        /// </param>
        /// 
        /// <returns>
        ///     One of the <see cref="System.Windows.Forms.DialogResult"/> values.
        /// </returns>
        public static DialogResult Show(object text)
        {
            string              s;

            // A null argument is shown as the text "<null>" instead of failing in ToString.
            s = text == null ? "<null>" : text.ToString();

            return Show(s);
        }

        /// <summary>
        ///     Shows a message with an "Accessory"-title.
        /// </summary>
        /// 
        /// <param name="text">
        ///     The message text to display.
        /// </param>
        /// 
        /// <returns>
        ///     One of the <see cref="System.Windows.Forms.DialogResult"/> values.
        /// </returns>
        public static DialogResult Show(string text)
        {
            // Every message uses Accessory.Title as its caption; this overload shows an OK button
            // and no icon.
            return MessageBox.Show(text, Accessory.Title);
        }

        /// <summary>
        ///     Shows an warning message with an "Accessory"-title.
        /// </summary>
        /// 
        /// <param name="text">
        ///     The message text to display.
        /// </param>
        /// 
        /// <returns>
        ///     One of the <see cref="System.Windows.Forms.DialogResult"/> values.
        /// </returns>
        public static DialogResult Warn(string text)
        {
            // Exclamation gives the warning icon. Only an OK button is shown.
            return MessageBox.Show(text, Accessory.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
