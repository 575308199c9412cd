/*
 * Task subclass that adds nothing beyond the base constructor.
 */
using PELDENOR;
using UnityEngine;
using Newtonsoft.Json;

public class TaskInit : Task
{
    public TaskInit() : base()
    {
    }
}
