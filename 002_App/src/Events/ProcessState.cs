namespace App.Events
{
    enum ProcessState : byte
    {
        Idle,
        Started,
        Processing,
        Completed,
        Failed
    }
}
