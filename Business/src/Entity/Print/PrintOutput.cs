/*
 * Holds the reply to a submitted cutting job: the job number in No and the returned instruction
 * text in Instruct.
 */

namespace Business.Entity.print
{
    public class PrintOutput
    {
        private string _No;
        private string _Instruct;
        public string No
        {
            get { return _No; }
            set { _No = value; }
        }
        public string Instruct
        {
            get { return _Instruct; }
            set { _Instruct = value; }
        }
    }
}
