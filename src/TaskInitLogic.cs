/*
 * Task component that logs its init and run, counts update calls, and reports success once the
 * count passes 100.
 */
using PELDENOR;
using UnityEngine;

public class TaskInitLogic : TaskComponent
{
    public int index = 0;
    public override void OnInit(Task task)
    {
        base.OnInit(task);
        Debug.Log("第一个任务初始化成功");
    }
    public override void OnRun()
    {
        base.OnRun();
        Debug.Log("进入第一个任务");
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
        Debug.Log("第一个任务执行中");
        // Starting from 0, the 101st OnUpdate call makes index 101 and calls Success.
        index++;
        if (index > 100)
        {
            Success();
        }
    }
    public override void Success()
    {
        Debug.Log("第一个任务执行成功");

        base.Success();
    }
}
