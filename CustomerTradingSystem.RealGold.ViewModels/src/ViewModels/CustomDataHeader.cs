/*
 * Holds a column's index, visibility flag and name, all set by the constructor and changeable
 * afterwards.
 */
using System;

namespace CustomerTradingSystem.RealGold.ViewModels.ViewModels
{
    public class CustomDataHeader
    {
        public CustomDataHeader(int index, bool isShow, string name)
        {
            this.Index = index;
            this.IsShow = isShow;
            this.Name = name;
        }

        public int Index { get; set; }
        public bool IsShow { get; set; }
        public string Name { get; set; }
    }
}
