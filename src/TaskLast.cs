/*
 * Task subclass that adds nothing beyond the base constructor.
 */
using PELDENOR;
using UnityEngine;
using Newtonsoft.Json;

public class TaskLast : Task
{
    public TaskLast() : base()
    {
    }
}
