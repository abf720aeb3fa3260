/*
 * Holds a single process-wide cache of IModuleService instances keyed by string, created empty
 * when the class is first used.
 */
using CustomerTradingSystem.Common.ViewModels.Services;
using System.Collections.Generic;

namespace CustomerTradingSystem.Common.ViewModels
{
    public static class ModuleManager
    {
        /// <summary>
        /// 缓存的模块Dictionary
        /// </summary>
        public static Dictionary<string, IModuleService> ModuleDic = null;

        static ModuleManager()
        {
            ModuleDic = new Dictionary<string, IModuleService>();
        }
    }
}
