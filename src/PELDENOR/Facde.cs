/*
 * Creates the shared managers as static fields when it wakes, then at Start runs the first tasks,
 * enters LoginProcedure and pushes the start panel. Each frame it drives the current procedure's
 * update and fixed update, then polls the network for a connect result.
 */
using UnityEngine;

namespace PELDENOR.GameFacde
{
    /// <summary>
    /// 框架入口，挂在场景的Main物体上
    /// </summary>
    public class Facde : MonoBehaviour
    {
        public static EventManager M_Event;
        public static ObjectPoolManager M_ObjectPool;
        public static NetworkManager M_Network;
        public static UIManager M_UI;
        public static ProcedureManager M_Procedure;
        public static TaskManager M_Task;

        /// <summary>
        /// Other components' Start methods, procedures and panels read these statics, so they must
        /// be set before any Start; the host sends every Awake before any Start.
        /// </summary>
        private void Awake()
        {
            M_Event = new EventManager();
            M_ObjectPool = new ObjectPoolManager();
            M_Network = new NetworkManager();
            M_UI = new UIManager();
            M_Procedure = new ProcedureManager();
            M_Task = new TaskManager();
        }

        private void Start()
        {
            M_Task.StartTasks(gameObject);
            M_Procedure.SwitchProcedure<LoginProcedure>();
            M_UI.PushPanel(UIPanelType.StartPanel);
        }

        /// <summary>
        /// 先更新流程，再发出网络结果，使连接成功后进入的流程从下一帧开始更新
        /// </summary>
        private void Update()
        {
            M_Procedure.OnUpdate();
            M_Network.OnUpdate();
        }

        private void FixedUpdate()
        {
            M_Procedure.OnFixedUpdate();
        }
    }
}
