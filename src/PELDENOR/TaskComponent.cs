/*
 * Base logic component for a task: OnInit binds it to its Task, and the state methods set
 * Task.state, which decides whether Update runs OnUpdate. Success and Failed store the end state
 * and, when the data asks for it, have TaskManager run the next task by ID.
 */
using UnityEngine;
using PELDENOR.GameFacde;

namespace PELDENOR
{
    /// <summary>
    /// 任务逻辑组件，挂在Main物体上
    /// </summary>
    public class TaskComponent : MonoBehaviour
    {
        protected Task task;

        private void Update()
        {
            // 运行中的任务每帧执行一次OnUpdate
            if (task != null && task.state == TaskEnum.Run)
            {
                OnUpdate();
            }
        }

        /// <summary>
        /// Must run before any state method, since they all dereference task; TaskManager calls it
        /// right after getting the component.
        /// </summary>
        public virtual void OnInit(Task task)
        {
            this.task = task;
        }

        public virtual void OnRun()
        {
            task.state = TaskEnum.Run;
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnStop()
        {
            task.state = TaskEnum.Stop;
        }

        public virtual void Pause()
        {
            task.state = TaskEnum.Pause;
        }

        public virtual void Resume()
        {
            task.state = TaskEnum.Run;
        }

        public virtual void Success()
        {
            End(TaskEnum.Success, task.taskData.IsAutoRunNextTask_OnSucceed, task.taskData.NextTaskID_OnSucceed);
        }

        public virtual void Failed()
        {
            End(TaskEnum.Failed, task.taskData.IsAutoRunNextTask_OnFailed, task.taskData.NextTaskID_OnFailed);
        }

        /// <summary>
        /// 结束任务；设置了自动执行时运行下一个任务
        /// </summary>
        private void End(TaskEnum state, bool runNext, int nextTaskID)
        {
            task.state = state;
            if (runNext)
            {
                Facde.M_Task.RunTask(nextTaskID);
            }
        }
    }
}
