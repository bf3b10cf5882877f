/*
 * Fades the alpha of the object's own SpriteRenderer at start and whenever CameraShake raises
 * OnCulmination. Start collects the renderer, can hide it, and can start a fade-out. StartFading
 * resets the renderer to opaque and runs the same fade-out. Fading can destroy the object when it
 * completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteFader : MonoBehaviour
{
    public delegate void OnFadeEnds();
    private List<Component> fadeElem;
    public bool distroyAfterFadeOut = false;
    public bool hideOnStart = false;

    public float fadeTime = 2.0f;
    public bool fadeAfterStart = true;

    /// <summary>
    /// Changes only alpha; components that are neither a UI graphic nor a SpriteRenderer are left
    /// as they are.
    /// </summary>
    void SetColor(Component component, float alpha)
    {
        if(component is MaskableGraphic)
        {
            MaskableGraphic img = (MaskableGraphic)component;
            Color tempColor = img.color;
            tempColor.a = alpha;
            img.color = tempColor;
        }
        else if(component is SpriteRenderer)
        {
            SpriteRenderer img = (SpriteRenderer)component;
            Color tempColor = img.color;
            tempColor.a = alpha;
            img.color = tempColor;
        }
    }

    // Use this for initialization
    public void Start () {
        var ownSr = GetComponent<SpriteRenderer>();
        fadeElem = new List<Component>();
        fadeElem.Add(ownSr);

        if (hideOnStart)
        {
            for (int i = 0; i < fadeElem.Count; i++)
            {
                SetColor(fadeElem[i], 0);
            }
        }
        if(fadeAfterStart)
        {
            StartCoroutine(Fading(true));
        }

        // Unsubscribed in OnDestroy, so the static event never calls a destroyed fader.
        CameraShake.OnCulmination += StartFading;
	}

    private void OnDestroy()
    {
        CameraShake.OnCulmination -= StartFading;
    }

    private void StartFading()
    {
        // fadeElem is built in Start, which also subscribes this handler, so the list exists
        // whenever this runs.
        SetColor(fadeElem[0], 1);
        StartCoroutine(Fading(true));
    }

    IEnumerator Fading(bool isFadeOut, OnFadeEnds Callback = null)
    {
        float timer = 0.0f;

        while (timer < fadeTime)
        {
            timer += Time.deltaTime;
            // Alpha moves linearly over fadeTime: with fadeTime 2 and timer 0.5, a fade-out gives
            // 0.75 and a fade-in 0.25.
            var alpha = isFadeOut ? 1 - timer / fadeTime : timer / fadeTime;

            Debug.Log(timer);
            for (int i = 0; i < fadeElem.Count; i++)
            {
                SetColor(fadeElem[i], alpha);
            }

            yield return new WaitForEndOfFrame();
        }

        if (Callback != null)
            Callback();

        // Only a fade-out destroys the object, and only when distroyAfterFadeOut is set.
        if (distroyAfterFadeOut && isFadeOut)
        {
            DestroyObject(gameObject);
        }
    }
}
