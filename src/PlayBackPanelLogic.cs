/*
 * On first creation, wires the button to start playback and the scrollbar to jump playback, both
 * on the cached PlayBackProdurce instance.
 */
using UnityEngine;
using UnityEngine.UI;
using PELDENOR.GameFacde;

public class PlayBackPanelLogic : BasePanel
{
    public Button PlayBackButton;
    public Scrollbar ProgressScrollbar;
    public override void OnInit()
    {
        base.OnInit();

        PlayBackProdurce playBack = Facde.M_Procedure.GetProcedure<PlayBackProdurce>();
        PlayBackButton.onClick.AddListener(playBack.PlayBack);
        ProgressScrollbar.onValueChanged.AddListener(playBack.ScrollbarPlayBack);
    }
}
