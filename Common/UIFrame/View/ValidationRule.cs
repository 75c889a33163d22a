/*
 * One validation rule of a view model field: the rule passes while Rule returns true, and Msg is
 * the tip shown when it fails.
 */
using System;

namespace Common.UIFrame.View
{
    public class ValidationRule
    {
        public string Msg { get; set; }

        public Func<bool> Rule { get; set; }
    }
}
