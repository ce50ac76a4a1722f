/*
 * Goods and lab-order states; finish is 5 and expire is 6.
 */
using System;

namespace BizCom.Enum
{
    public enum GoodsState
    {
        none,publish,close,finish = 5
    }

    public enum LabOrderState
    {
        def, sign,finish = 5,expire = 6
    }
}
