/*
 * One entry of a filter tree or picker list (category, brand, series, year, model): an id, the
 * text shown for it and a value code. ComboBoxGroup groups entries by the first two characters of
 * Value.
 */
namespace Common.Model
{
    public class Node
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
