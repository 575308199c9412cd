/*
 * ProcedureManager calls OnInit once on creation, OnEnter and OnLeave on switches with the other
 * procedure, OnUpdate and OnFixedUpdate each frame, and OnUpdateSecond about once a second.
 */
namespace PELDENOR
{
    /// <summary>
    /// 流程基类
    /// </summary>
    public abstract class ProcedureBase
    {
        public abstract void OnInit();
        public abstract void OnEnter(ProcedureBase lastProcedure);
        public abstract void OnLeave(ProcedureBase nextProcedure);
        public abstract void OnUpdate();
        public abstract void OnFixedUpdate();
        public abstract void OnUpdateSecond();
    }
}
