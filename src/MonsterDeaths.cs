/*
 * Plays the death screen for each kind of monster death and for a player health sentinel. Each
 * public Start method launches a coroutine that pops the DEAD text, shakes the camera and plays a
 * sound, blows the DEAD text up while fading it out, then shows three captions in turn on
 * DeathText. Update polls the player's Health for the value -1000 to start the cheat sequence, and
 * keeps the room counter text current until that sequence sets HasCheated. The player reference is
 * looked up by object name in Start, so a GameObject named Player must exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Audio;
using EZCameraShake;

public class MonsterDeaths : MonoBehaviour
{
    public LeanTweenType TextFade;
    /// <summary>
    /// Ease for the first pop of the DEAD text to 1.5 scale.
    /// </summary>
    public LeanTweenType deadtextthing;
    /// <summary>
    /// Ease for the later blow-up of the DEAD text to 8 scale while it fades.
    /// </summary>
    public LeanTweenType deadtextthing2;

    /// <summary>
    /// Caption line rewritten three times per sequence; its visibility is driven through
    /// DeathTexta, not through the text colour.
    /// </summary>
    public TMP_Text DeathText;
    public TMP_Text DEADTEXT;
    public TMP_Text NumberText;

    public CanvasGroup DeathTexta;
    public CanvasGroup DEADTEXTa;

    /// <summary>
    /// Scaled by every sequence; DEADTEXTa is faded over the same span.
    /// </summary>
    public RectTransform DEADTEXTr;

    public PlayerMovement player;

    public UnlockAchievment ua;

    /// <summary>
    /// Once true, Update stops refreshing the room counter.
    /// </summary>
    public bool HasCheated;

    /// <summary>
    /// Played once per sequence, together with the camera shake.
    /// </summary>
    public AudioSource audio;


    void Start()
    {
        player = GameObject.Find("Player").GetComponent<PlayerMovement>();
    }

    void Update()
    {
        // Only an exact Health of -1000 triggers this; rewriting it to -10000 makes the test fail
        // on the next frame, so the sequence starts once.
        if (player.Health == -1000f)
        {
            player.Health = -10000f;
            InstaKillStart();
        }

        if (HasCheated == false)
        {
            NumberText.text = "Room : " + player.RoomNumber.ToString();
        }
    }


    public void DemonDeathStart()
    {

        StartCoroutine(DemonDeath());

    }

    public void DarknessDeathStart()
    {
        StartCoroutine(DarknessDeath());
    }

    public void UnknownDeathStart()
    {
        StartCoroutine(UnknownDeath());
    }

    public void WhisperDeathStart()
    {
        StartCoroutine(WhisperDeath());
    }

    public void InstaKillStart()
    {
        StartCoroutine(InstaKillThing());

    }

    /// <summary>
    /// Timeline shared by all five sequences: 0.6 s pop, 4 s after the shake, 2 s after the
    /// blow-up, then three caption cycles of 6 s each (fade in over 1 s, wait 4 s, fade out over 1
    /// s, wait 2 s), 24.6 s in all. WaitForSeconds counts scaled time, so the sequence halts while
    /// Time.timeScale is 0.
    /// </summary>
    IEnumerator DemonDeath()
    {
        LeanTween.scale(DEADTEXTr, new Vector3(1.5f, 1.5f, 1.5f), 0.6f).setEase(deadtextthing);
        // The wait matches the 0.6 s tween, so the shake lands as the pop completes.
        yield return new WaitForSeconds(0.6f);

        // Magnitude and roughness 14, no fade-in, 1.2 s fade-out.
        CameraShaker.Instance.ShakeOnce(14f, 14f, 0f, 1.2f);
        audio.Play();

        yield return new WaitForSeconds(4f);

        // Growing to 8 while alpha falls to 0 over the same 1 s makes the text fly out; the 2 s
        // wait lets both finish before the first caption.
        LeanTween.scale(DEADTEXTr, new Vector3(8f,8f,8f), 1f).setEase(deadtextthing2);

        LeanTween.alphaCanvas(DEADTEXTa, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "You have died to the demon.";
        // Each caption fades in over 1 s, and the following 4 s wait keeps it readable before it
        // fades out.
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "He has very good 360° sight but can not see far objects and spawns in big rooms.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "If you see him you must move away from him.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// Same timeline as DemonDeath; it differs in its captions, in setting HasCheated at the start,
    /// and in writing a fixed room number at the end.
    /// </summary>
    IEnumerator InstaKillThing()
    {
        HasCheated = true;

        LeanTween.scale(DEADTEXTr, new Vector3(1.5f, 1.5f, 1.5f), 0.6f).setEase(deadtextthing);
        yield return new WaitForSeconds(0.6f);

        CameraShaker.Instance.ShakeOnce(14f, 14f, 0f, 1.2f);
        audio.Play();

        yield return new WaitForSeconds(4f);

        LeanTween.scale(DEADTEXTr, new Vector3(8f, 8f, 8f), 1f).setEase(deadtextthing2);

        LeanTween.alphaCanvas(DEADTEXTa, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "You have died to Anti-Cheat";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "We have detected some suspicious activity.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "Please do not cheat in this game you bastard.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        // Written after the last caption; HasCheated keeps Update from overwriting it.
        NumberText.text = "Room : -1000";
    }

    /// <summary>
    /// Same timeline as DemonDeath, with darkness captions and no achievement.
    /// </summary>
    IEnumerator DarknessDeath()
    {
        LeanTween.scale(DEADTEXTr, new Vector3(1.5f, 1.5f, 1.5f), 0.6f).setEase(deadtextthing);
        yield return new WaitForSeconds(0.6f);

        CameraShaker.Instance.ShakeOnce(14f, 14f, 0f, 1.2f);
        audio.Play();

        yield return new WaitForSeconds(4f);

        LeanTween.scale(DEADTEXTr, new Vector3(8f, 8f, 8f), 1f).setEase(deadtextthing2);

        LeanTween.alphaCanvas(DEADTEXTa, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "You died to darkness";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "Darkness appears when your flashlight is off.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "Make sure to time your flashlight charges.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);
    }

    IEnumerator UnknownDeath()
    {

        // The achievement is requested as soon as the coroutine starts, before the 24.6 s
        // sequence; the name fields are set first for that call.
        ua.AchievmentName = "DieToUnknownEntity";
        ua.AchievmentNameString = "Die To Unknown Entity.";
        ua.UnlockAchievmentFunction();

        LeanTween.scale(DEADTEXTr, new Vector3(1.5f, 1.5f, 1.5f), 0.6f).setEase(deadtextthing);
        yield return new WaitForSeconds(0.6f);

        CameraShaker.Instance.ShakeOnce(14f, 14f, 0f, 1.2f);
        audio.Play();

        yield return new WaitForSeconds(4f);

        LeanTween.scale(DEADTEXTr, new Vector3(8f, 8f, 8f), 1f).setEase(deadtextthing2);

        LeanTween.alphaCanvas(DEADTEXTa, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "You died to unkown entity";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "Unknown Entity is blind but has amazing hearing.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "Make sure to crouch when he is near and try not to get in his way.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);
    }

    IEnumerator WhisperDeath()
    {

        // As in UnknownDeath, the achievement unlocks at the start of the sequence.
        ua.AchievmentName = "DieToWhisper";
        ua.AchievmentNameString = "Die to the whisper.";
        ua.UnlockAchievmentFunction();

        LeanTween.scale(DEADTEXTr, new Vector3(1.5f, 1.5f, 1.5f), 0.6f).setEase(deadtextthing);
        yield return new WaitForSeconds(0.6f);

        CameraShaker.Instance.ShakeOnce(14f, 14f, 0f, 1.2f);
        audio.Play();
        
        yield return new WaitForSeconds(4f);

        LeanTween.scale(DEADTEXTr, new Vector3(8f, 8f, 8f), 1f).setEase(deadtextthing2);

        LeanTween.alphaCanvas(DEADTEXTa, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "You died to the whisper";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "The whisper makes a whispering noise when it is near.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);

        DeathText.text = "If you hear it look at the whipser to make it dissapear.";
        LeanTween.alphaCanvas(DeathTexta, 1f, 1f);

        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(DeathTexta, 0f, 1f);

        yield return new WaitForSeconds(2f);
    }

}
