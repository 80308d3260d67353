/*
 * Byte-sized run states; Idle comes first, so an unset value reads as Idle.
 */
namespace App.Events
{
    enum ProcessState : byte
    {
        Idle,
        Started,
        Processing,
        Completed,
        Failed,
        Infeasible,
        Weak,
        Feasible,
        Strong
    }
}
