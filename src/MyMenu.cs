/*
 * Holds a menu as a tree: MyMenu keeps the top-level items, and each MyMenuItem nests its own
 * children list of the same type.
 */
using System.Collections.Generic;

namespace BizCom
{
    /// <summary>
    /// 菜单
    /// </summary>
    public class MyMenu
    {
        public List<MyMenuItem> MList { get; set; }
    }
    public class MyMenuItem
    {
        public string id { get; set; }
        public string iconCls { get; set; } 
        public string text { get; set; }
        public string url { get; set; }

        public List<MyMenuItem> children { get; set; }
    }
}
