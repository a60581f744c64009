using UnityEngine;
using System.Collections;

public class toggleFade : MonoBehaviour {

    private GameObject fading;
    private float speed;
    private float alpha;

    /// <summary>
    /// The alpha of go's renderer colour falls from 1 to 0 at fadeSpeed a second; then the tutorial
    /// goes on. A call while a fade runs replaces it.
    /// </summary>
    public void FadeOut(GameObject go, float fadeSpeed)
    {
        fading = go;
        speed = fadeSpeed;
        alpha = 1f;
    }

    void Update()
    {
        if (!fading)
        {
            return;
        }
        alpha -= speed * Time.deltaTime;
        Color color = fading.GetComponent<Renderer>().material.color;
        color.a = Mathf.Clamp01(alpha);
        fading.GetComponent<Renderer>().material.color = color;
        if (alpha <= 0)
        {
            fading = null;
            gameManager.Instance.deleteTutText();
        }
    }
}
