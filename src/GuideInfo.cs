/*
 * One guide step: a task id and a step within that task.
 */
using System;

public class GuideInfo
{
    public UInt16 taskId;
    public byte step;
}
