/*
 * Appends timestamped error entries to error.log in ProgramSettings.DataPath. The static
 * constructor runs before the first Add and, if the file is missing, creates it with a header
 * built from the PodiumStrings resources. Each Add opens the file in append mode, writes a
 * date-and-time line, the details and a blank line, and then closes the file.
 */
namespace SelriNia.Podium {
    using System;
    using System.Reflection;
    using System.Resources;
    using System.IO;
    public class ErrorLogFile {
        private const string ERROR_LOG_FILENAME = "error.log";
        static ErrorLogFile() {
            if (!Exists) {
                Initialise();
            }
        }
        public static void Add(Exception ex) {
            // Writes the exception's message, source and stack trace; inner exceptions are not
            // written.
            StreamWriter writer = new StreamWriter(FullName, true);
            writer.WriteLine("{0} {1}", DateTime.Today.ToString("dddd, dd MMMM yyyy, "), DateTime.Now.ToLongTimeString());
            writer.WriteLine("Error:  {0}", ex.Message);
            writer.WriteLine("Source: {0}", ex.Source);
            writer.WriteLine("Trace:  {0}", ex.StackTrace);
            writer.WriteLine();
            writer.Flush();
            writer.Close();
        }
        public static void Add(string text) {
            StreamWriter writer = new StreamWriter(FullName, true);
            writer.WriteLine("{0} {1}", DateTime.Today.ToString("dddd, dd MMMM yyyy,"), DateTime.Now.ToLongTimeString());
            writer.WriteLine("Message: {0}", text);
            writer.WriteLine();
            writer.Flush();
            writer.Close();
        }
        private static void Initialise() {
            ResourceManager strings = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
            // Opening with append set to false would overwrite the file, but this method runs only
            // when the file does not yet exist.
            StreamWriter writer = new StreamWriter(FullName, false);
            // The ErrorLogFileHeader resource string serves as a format string, with the Version
            // resource string as its argument.
            string header = string.Format(strings.GetString("ErrorLogFileHeader"), strings.GetString("Version"));
            writer.WriteLine(header);
            writer.WriteLine();
            writer.Flush();
            writer.Close();
        }
        private static bool Exists {
            get {
                return File.Exists(FullName);
            }
        }
        private static string FullName {
            get {
                return ProgramSettings.DataPath + "\\" + ERROR_LOG_FILENAME;
            }
        }
    }
}
