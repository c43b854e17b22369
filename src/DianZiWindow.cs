/*
 * Disables the buttons on Pig and Player and tweens both over half a second, Pig to local x -642
 * and Player to local y 450.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DianZiWindow : NormalWindow
{
    public Transform Pig;
    public Transform Player;

    public DianZiWindow() : base()
    {
    }

    void Start()
    {
        base.Init();
        Pig.GetComponent<Button>().enabled = false;
        Player.GetComponent<Button>().enabled = false;
        Pig.DOLocalMoveX(-642f, 0.5f);
        Player.DOLocalMoveY(450f, 0.5f);
    }
}
