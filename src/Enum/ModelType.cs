/*
 * Model kinds numbered one through eight, so no member is zero.
 */
using System;

namespace BizCom.Enum
{
    public enum ModelType
    {
        ewu = 1,wishs=2,recruit=3,task=4,assn=5,news=6, cop=7,qkrecruit=8

    }
}
