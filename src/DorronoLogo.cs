/*
 * Fades this object's material in from transparent, holds it, fades it out, then loads the scene
 * named by levelName. Start, Update and an Invoke-scheduled callback share the opacity value and
 * two phase flags.
 */
using UnityEngine;

public class DorronoLogo : MonoBehaviour
{
    private bool _add;

    private bool _remove;

    private float _opacity;

    public string levelName;

    private void Start()
    {
        this._opacity = 0f;
        // Only alpha is zeroed, keeping the material's RGB, so the logo starts invisible.
        renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0f);
        this._add = true;
    }

    private void Wait()
    {
        this._remove = true;
    }

    private void Update()
    {
        if (this._add)
        {
            // Rises 0.5 per second, so reaching full opacity takes about two seconds.
            this._opacity += 0.5f * Time.deltaTime;
            if (this._opacity < 1f)
            {
                renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, this._opacity);
            }
            else
            {
                // Clearing _add first means Invoke is scheduled once, and Wait starts the fade-out
                // after a two-second hold.
                this._add = false;
                Invoke("Wait", 2f);
            }
        }
        if (this._remove)
        {
            // Falls at the full frame rate, about one second from 1 to 0.
            this._opacity -= Time.deltaTime;
            if (this._opacity > 0f)
            {
                renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, this._opacity);
            }
            else
            {
                Application.LoadLevel(this.levelName);
            }
        }
    }
}
