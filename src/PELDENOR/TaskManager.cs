/*
 * Loads TaskData.json as a map from class name to task data, creates a Task of that named type,
 * gets or adds the component named by the key plus "Logic", then runs each task marked first.
 * Tasks are stored by data ID, so a later entry with the same ID replaces an earlier one.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace PELDENOR
{
    /// <summary>
    /// 任务管理器：任务来自Resources/TaskData.json，键为任务类名
    /// </summary>
    public class TaskManager
    {
        private Dictionary<int, Task> tasks = new Dictionary<int, Task>();

        /// <summary>
        /// 创建每个任务，给main添加“类名Logic”组件，并运行首个任务
        /// </summary>
        public void StartTasks(GameObject main)
        {
            string json = Resources.Load<TextAsset>("TaskData").text;
            foreach (KeyValuePair<string, TaskData> pair in JsonConvert.DeserializeObject<Dictionary<string, TaskData>>(json))
            {
                // The key must be a type name Type.GetType can resolve to a Task type, or creating
                // the instance fails.
                Task task = (Task)Activator.CreateInstance(Type.GetType(pair.Key));
                task.taskData = pair.Value;
                task.component = (TaskComponent)main.GetOrAddComponent(pair.Key + "Logic");
                task.component.OnInit(task);
                tasks[pair.Value.ID] = task;
            }
            foreach (Task task in tasks.Values)
            {
                if (task.taskData.IsFirstTask)
                {
                    RunTask(task.taskData.ID);
                }
            }
        }

        public void RunTask(int taskID)
        {
            tasks[taskID].component.OnRun();
        }
    }
}
