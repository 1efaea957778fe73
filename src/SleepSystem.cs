/*
 * Runs a sleep sequence as a coroutine. It hides the player and shows a second camera and canvas,
 * then runs the day-night cycle 17 times faster for six seconds while adding a dot to the label
 * each second. Afterwards it restores the view and refills health, oxygen and hunger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SleepSystem : MonoBehaviour
{
    public Canvas mainCanvas, secCanvas;
    public GameObject camSec, player;
    public Text textSleep;
    public Camera mainCamera;

    public void Sleep()
    {
        StartCoroutine(SleepCor());
    }

    IEnumerator SleepCor()
    {
        camSec.transform.rotation = Quaternion.Euler(Vector3.right*17f);
        camSec.transform.position = mainCamera.transform.position + new Vector3(0, 2.8f,-12);
        DayNightCycle.Instance.isSleeping = false;
        player.SetActive(false);
        camSec.SetActive(true);
        secCanvas.enabled = true;
        mainCanvas.enabled = false;
        // The speed is divided by the same 17 afterwards, so the original speed returns.
        DayNightCycle.Instance.speed *= 17;
        for (int i = 0; i < 6; i++)
        {
            textSleep.text = textSleep.text + ".";
            yield return new WaitForSeconds(1);
        }
        DayNightCycle.Instance.speed /= 17;
        player.SetActive(true);
        camSec.SetActive(false);
        mainCanvas.enabled = true;
        PlayerVitals.Instance.healthSlider.fillAmount = 1f;
        PlayerVitals.Instance.oxygenSlider.fillAmount = 1f;
        PlayerVitals.Instance.hungerSlider.fillAmount = 1f;
        secCanvas.enabled = false;
        // isSleeping, which was cleared at the start, is set again only after ten more seconds,
        // when the label is reset.
        yield return new WaitForSeconds(10);
        textSleep.text = "Sleep";
        DayNightCycle.Instance.isSleeping = true;
    }
}
