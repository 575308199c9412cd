/*
 * Caches one instance per procedure type and keeps one current procedure; a switch calls OnLeave
 * on the old one, then OnEnter on the new one. Facde drives OnUpdate and OnFixedUpdate, and
 * OnUpdate also adds up deltaTime to fire OnUpdateSecond.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PELDENOR
{
    /// <summary>
    /// 流程管理器：同一时间只有一个流程在运行
    /// </summary>
    public class ProcedureManager
    {
        private Dictionary<Type, ProcedureBase> procedures = new Dictionary<Type, ProcedureBase>();
        private ProcedureBase current;
        private float second;

        /// <summary>
        /// 每个流程只创建一次，创建时调用OnInit
        /// </summary>
        public T GetProcedure<T>() where T : ProcedureBase, new()
        {
            if (!procedures.TryGetValue(typeof(T), out ProcedureBase procedure))
            {
                procedure = new T();
                procedures[typeof(T)] = procedure;
                procedure.OnInit();
            }
            return (T)procedure;
        }

        public void SwitchProcedure<T>() where T : ProcedureBase, new()
        {
            ProcedureBase last = current;
            // current is set before OnLeave so the leaving procedure receives the new one;
            // switching to the current type calls its own OnLeave and OnEnter with itself.
            current = GetProcedure<T>();
            if (last != null)
            {
                last.OnLeave(current);
            }
            current.OnEnter(last);
        }

        /// <summary>
        /// 每帧调用；累计满一秒时调用一次OnUpdateSecond
        /// </summary>
        public void OnUpdate()
        {
            if (current == null)
            {
                return;
            }
            current.OnUpdate();
            second += Time.deltaTime;
            if (second >= 1)
            {
                // Subtracting keeps the remainder: at 0.4 s frames second goes 0.4, 0.8, 1.2 then
                // 0.2, so calls average one a second, though never more than one per frame.
                second -= 1;
                current.OnUpdateSecond();
            }
        }

        public void OnFixedUpdate()
        {
            if (current != null)
            {
                current.OnFixedUpdate();
            }
        }
    }
}
