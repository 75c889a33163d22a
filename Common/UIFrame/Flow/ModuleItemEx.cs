/*
 * One module of the program's menu, as the service's module list gives it: ModuleName picks the
 * area (Home, CarData, UserData, PrintData, ...) and is the language key of its menu text (the
 * service's Title is not translated), IsDefault marks the module opened first,
 * ShowInApplicationModule puts it in the main menu, ParameterConvert tells modules of the same
 * area apart. ModuleItems / Children hold sub-modules.
 */
using System.Collections.Generic;

namespace Common.UIFrame.Flow
{
    public class ModuleItemEx
    {
        public string ModuleName { get; set; }

        public string Title { get; set; }

        public string Icon { get; set; }

        public bool IsDefault { get; set; }

        public bool ShowInApplicationModule { get; set; } = true;

        public string ParameterConvert { get; set; }

        public List<ModuleItemEx> ModuleItems { get; set; } = new List<ModuleItemEx>();

        public List<ModuleItemEx> Children { get; set; } = new List<ModuleItemEx>();

        public override string ToString() => ModuleName;
    }
}
