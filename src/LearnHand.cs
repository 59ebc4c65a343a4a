/*
 * Loops a hand image between main characters picked by index from Link.LevelMg.AllMainCharsObj.
 * Show caches their transforms; exactly three indices give a path through all three, and any other
 * count a path from the first to the second. Each loop fades in over one second, moves one second
 * per leg, fades out and restarts from the first character. Close kills the tweens on Img and
 * Trans, which ends the loop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Linker;

public class LearnHand : MonoBehaviour
{
    public Transform Trans;
    public Image Img;

    private List<Transform> MainChars = new List<Transform>();

    private void Awake()
    {
    }

    public void Show(params int[] mainChars)
    {
        gameObject.SetActive(true);

        // Cleared so a repeated Show replaces the old path; at least two indices are needed or the
        // moves read past the list.
        MainChars.Clear();
        for (int i = 0; i < mainChars.Length; i++)
        {
            MainChars.Add(Link.LevelMg.AllMainCharsObj[mainChars[i]].transform);
        }

        if (mainChars.Length == 3)
        {
            StartThreeMove();
        }
        else
        {
            StartTwoMove();
        }
    }

    private void StartTwoMove()
    {
        Trans.position = MainChars[0].position;

        Img.DOFade(1, 1).OnComplete(() =>
        {
            Transform destMainChar;
            destMainChar = MainChars[1];

            Tweener curTween;
            // DOMove takes the destination position now, so a character that moves during the leg
            // is not followed.
            curTween = Trans.DOMove(destMainChar.position, 1).OnUpdate(() =>
            {
            });

            curTween.OnComplete(() =>
            {
                Img.DOFade(0, 1).OnComplete(() =>
                {
                    StartTwoMove();
                });
            });
        });
    }

    private void StartThreeMove()
    {
        Trans.position = MainChars[0].position;

        Img.DOFade(1, 1).OnComplete(() =>
        {
            Transform destMainChar;
            destMainChar = MainChars[1];

            Tweener curTween;
            curTween = Trans.DOMove(destMainChar.position, 1).OnUpdate(() =>
            {
            });

            curTween.OnComplete(() =>
            {
                destMainChar = MainChars[2];

                curTween = Trans.DOMove(destMainChar.position, 1).OnUpdate(() =>
                {
                });

                curTween.OnComplete(() =>
                {
                    Img.DOFade(0, 1).OnComplete(() =>
                    {
                        StartThreeMove();
                    });
                });
            });
        });
    }

    public void Close()
    {
        // Stops only this hand's fade and move loop.
        DOTween.Kill(Img);
        DOTween.Kill(Trans);
        Img.color = new Color(255, 255, 255, 0);
        gameObject.SetActive(false);
    }

}
