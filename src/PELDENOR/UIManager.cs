/*
 * Reads the panel-type-to-prefab-path table from Resources/UIPanelType.json on construction and
 * keeps a stack of open panels. Each type is instantiated once and reused after; pushing pauses
 * the old top, popping closes the top and resumes the one beneath.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELDENOR
{
    /// <summary>
    /// 界面管理器：面板以栈管理，栈顶是当前面板
    /// </summary>
    public class UIManager
    {
        private Dictionary<UIPanelType, string> panelPaths = new Dictionary<UIPanelType, string>();
        private Dictionary<UIPanelType, BasePanel> panels = new Dictionary<UIPanelType, BasePanel>();
        private Stack<BasePanel> panelStack = new Stack<BasePanel>();

        public UIManager()
        {
            TextAsset text = Resources.Load<TextAsset>("UIPanelType");
            foreach (UIPanelInfo info in JsonUtility.FromJson<UIPanelInfoList>(text.text).infoList)
            {
                panelPaths[info.panelType] = info.path;
            }
        }

        /// <summary>
        /// 面板只从预制体创建一次（OnInit）；暂停栈顶面板后进入新面板
        /// </summary>
        public void PushPanel(UIPanelType panelType)
        {
            if (panelStack.Count > 0)
            {
                // Pushing a type already on the stack pushes the same instance again, so it can
                // sit there twice.
                panelStack.Peek().OnPause();
            }
            if (!panels.TryGetValue(panelType, out BasePanel panel))
            {
                panel = GameObject.Instantiate(Resources.Load<GameObject>(panelPaths[panelType])).GetComponent<BasePanel>();
                panels[panelType] = panel;
                panel.OnInit();
            }
            panelStack.Push(panel);
            panel.OnEnter();
        }

        /// <summary>
        /// 关闭栈顶面板，恢复它下面的面板
        /// </summary>
        public void PopPanel()
        {
            // Popping an empty stack is ignored.
            if (panelStack.Count == 0)
            {
                return;
            }
            panelStack.Pop().OnClose();
            if (panelStack.Count > 0)
            {
                panelStack.Peek().OnResume();
            }
        }

        private class UIPanelInfoList
        {
            public List<UIPanelInfo> infoList;
        }
    }
}
