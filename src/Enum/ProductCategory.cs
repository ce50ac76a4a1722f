/*
 * Maps three product category constants to display text through a static table built once.
 */
using System;
using System.Collections.Generic;

namespace BizCom.Enum
{
    public class ProductCategory
    {
        public const int xianHuo = 1;
        public const int dingZhi = 2;
        public const int dianZiWenJian = 3;

        static Dictionary<int, string> map = null;
        static ProductCategory()
        {
            if (map == null)
            {
                map = new Dictionary<int, string>();
                map.Add(xianHuo, "现货类");
                map.Add(dingZhi, "定制类");
                map.Add(dianZiWenJian, "电子文件");
            }
        }

        public static string getText(int value)
        {
            // Only 1, 2 and 3 are keys; any other value throws KeyNotFoundException.
            return map[value];
        }
    }
}
