/*
 * Carries the search inputs for a car part query (a key, a category and a culture) as separate
 * strings with no validation, so any of them may stay null.
 */
using Business.Interface;

namespace Business.Entity.CarPart
{
    public class dataInput : IInput
    {
        private string _key;
        private string _category;
        private string _culture;

        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string category
        {
            get { return _category; }
            set { _category = value; }
        }
        public string culture
        {
            get { return _culture; }
            set { _culture = value; }
        }
    }
}
