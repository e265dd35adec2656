/*
 * Shows or hides a panel that lists the editor's keyboard and mouse controls, written in Turkish.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class HelpMenuView : EventView
{
    public GameObject helpArea;
    public Text helpTextField;

    private const string helpText =
        "W,A,S,D,Q,E : Kamerayi hareket ettirir. \n" +
        "Yon tuslari : Yol parcasi ekler \n" +
        "Space : Yol parcasi ekler\n" +
        "Ctrl + Space : Son yol parçasının arkasına yol parcasi ekler\n" +
        "Delete : Yol parcasi siler\n" +
        "Home / End : Start Line / Finish Line \n\n" +

        "[M] : Parca ekleme modunu degistirir.\n" +
        "[1] ... [9] : Sequential ve Free Mode'da yol kategorisini degistirir.\n" +

        "[+] / [-] : Aktif yol parcasini / dekorasyonu degistirir\n" +
        "Ctrl + [+] / Ctrl + [-] : Secili yol parcasinin yerine yeni yol parcasi ekler\n\n" +

        "Alt + [+] / Alt + [-] : Grid snap hassasiyetini 0.01 degistirir\n" +
        "Shift + Alt + [+] / Shift + Alt + [-] : Grid snap hassasiyetini 1 degistirir\n\n" +

        "Ctrl + [Mouse_Sol] : S.P./F.P. modunda birden fazla yol parçası seçer. D. modunda dekor ekler\n" +
        "Ctrl + [Mouse_Sag] :  S.P./F.P. modunda yol parçasını seçimden kaldırır. D. modunda dekor siler\n\n" +

        "L : Load penceresini acar\n" +
        "Ctrl + [S] : Save penceresini acar\n" +
        "Ctrl + [Z] : Son silinen parcayi geri yukler\n\n" +

        "Shift + Enter : Test Level\n";


    public HelpMenuView()
    {
    }

    public void ShowHelp()
    {
        // Each call flips the panel's active state, so the same request both opens and closes it;
        // the text is reassigned on every call, including when hiding.
        helpArea.SetActive(!helpArea.activeSelf);
        helpTextField.text = helpText;
    }
}
