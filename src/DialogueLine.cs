namespace BlossomTales2
{
    /// <summary>
    /// One queued line of the Dialoguer or Narratorer: the speaker, the text, the trigger flag
    /// handed to DialogLibrary.LineTrigger when the line ends ("" for none) and the answers
    /// offered (null for none).
    /// </summary>
    public class DialogueLine
    {
        public string name;
        public string line;
        public string flag;
        public string[] questions;

        public DialogueLine(string name, string line, string flag, string[] questions)
        {
            this.name = name;
            this.line = line;
            this.flag = flag;
            this.questions = questions;
        }
    }
}
