/*
 * Plays a character's intro, chest-opening or idle animation by name, with a matching sound for
 * the first two; any other name does nothing. Choosing idle, or disabling the object, stops every
 * coroutine running on this component.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlusCharacter : MonoBehaviour
{
    public Sprite BackGround;
    public Animator CharacterAnimator;

    public AudioClip IntroMusic;
    public AudioClip ChestOpen;
    public AudioClip IntroMusicStar;

    public void AnimationCall(string nameanim)
    {
        switch (nameanim)
        {
            case "intro":
                CharacterAnimator.Play("Intro_Anim");
                SoundManager.Manager.PlaySound(SoundEnum.AmirzaPlusIntro, true);
                break;

            case "chestopen":
                CharacterAnimator.Play("OpenChest_Anim");
                SoundManager.Manager.PlaySound(SoundEnum.AmirzaPlusChestOpen, false);
                break;

            case "idle":
                StopAllCoroutines();
                CharacterAnimator.Play("Idle_Anim");
                break;
        }
    }

    public void OnDisable()
    {
        StopAllCoroutines();
    }
}
