/*
 * Task component whose overrides each run the base method first and then log a line. It never
 * calls Success or Failed itself, so the outcome comes from elsewhere.
 */
using PELDENOR;
using UnityEngine;

public class TaskLastLogic : TaskComponent
{
    public override void Failed()
    {
        base.Failed();
        Debug.Log("第二个任务失败");
    }
    public override void OnInit(Task task)
    {
        base.OnInit(task);
        Debug.Log("第二个任务初始化");
    }
    public override void OnRun()
    {
        base.OnRun();
        Debug.Log("进入第二个任务");
    }
    public override void OnStop()
    {
        base.OnStop();
        Debug.Log("第二个任务停止");
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
        Debug.Log("第二个任务执行中");
    }
    public override void Pause()
    {
        base.Pause();
        Debug.Log("第二个任务暂停");
    }
    public override void Resume()
    {
        base.Resume();
        Debug.Log("第二个任务继续");
    }
    public override void Success()
    {
        base.Success();
        Debug.Log("第二个任务成功");
    }
}
