using EduUtils.Visual;
using System.Collections;
using UnityEngine;

public class JarSequence : ObjectSequence {
    public bool inTransition;

    /// <summary>
    /// Inactive jars skip the fade-in, because a coroutine cannot start on them.
    /// </summary>
    public void Integrate(_2dxFX_DesintegrationFX integrationFX) {
        if (gameObject.activeSelf) {
            StartCoroutine(DoFXIntegration(-1, integrationFX));
        }
    }

    public void Desintegrate(_2dxFX_DesintegrationFX integrationFX) {
        StartCoroutine(DoFXIntegration(1, integrationFX));
    }

    /// <summary>
    /// side -1 dissolves in toward 0 and 1 dissolves out toward 1. At 1 unit per second a
    /// transition takes about a second, and it snaps once within 0.025 of the target or past it.
    /// </summary>
    private IEnumerator DoFXIntegration(int side, _2dxFX_DesintegrationFX integrationFX) {
        inTransition = true;
        yield return new WaitForEndOfFrame();
        float maxNumber = side == 1 ? 1 : 0;
        while (true) {
            integrationFX.Desintegration += 0.01f * Time.deltaTime * side * 100;
            if (side * (maxNumber - integrationFX.Desintegration) < 0.025f) {
                inTransition = false;
                break;
            }
            yield return null;
        }

        integrationFX.Desintegration = maxNumber;
    }
}
