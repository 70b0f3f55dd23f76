namespace MailExaminer.Classes
{
    /// <summary>
    /// Folder and file paths shared by the viewer and the mail reader. The main view sets them at
    /// start-up from the program folder.
    /// </summary>
    public static class MessageClassLic
    {
        /// <summary>
        /// Folder the program runs from.
        /// </summary>
        public static string str_AppDestinationPath;

        /// <summary>
        /// Folder where attachment previews are written.
        /// </summary>
        public static string str_AppFilePreviewPath;

        /// <summary>
        /// Path of the Office document viewer library.
        /// </summary>
        public static string str_DSOFramerDllPath;

        /// <summary>
        /// Path of the picture shown when an attachment has no preview.
        /// </summary>
        public static string str_Image_NoPreviewAvailableFilePath;

        /// <summary>
        /// Folder where the attachments of the shown message are saved.
        /// </summary>
        public static string str_AttachmentSavePath;
    }
}
