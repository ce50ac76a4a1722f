/*
 * Task and per-person task states; explicit values leave gaps, so Finish is 5.
 */
using System;

namespace BizCom.Enum
{
    public enum TaskState
    {
        NoPub, Pubed, Execute, Close, Finish = 5
    }

    public enum TaskPersonState
    {
        Tobe, Accept, Lose, Execute, Abandon, Done,FailFinish = 9,SuccessFinish = 10
    }
}
