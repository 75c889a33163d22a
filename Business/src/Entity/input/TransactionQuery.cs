/*
 * Carries a keyed query over a time span; start and end are never checked against each other, and
 * when unset both equal DateTime.MinValue.
 */
using Business.Interface;
using System;

namespace Business.Entity.input
{
    public class TransactionQuery : IInput
    {
        private string _key;
        private DateTime _start;
        private DateTime _end;

        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        public DateTime start
        {
            get { return _start; }
            set { _start = value; }
        }

        public DateTime end
        {
            get { return _end; }
            set { _end = value; }
        }
    }
}
