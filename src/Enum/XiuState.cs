/*
 * Six sequential states numbered zero through five, None being zero.
 */
using System;

namespace BizCom.Enum
{
    public enum XiuState
    {
        None, Sure, Receive, Ing, Finish, Apply
    }
}
