/*
 * Declares shadow map modes, Dynamic as zero and Static as one.
 */
using UnityEngine;

public enum LightShaftsShadowmapMode {
    Dynamic = 0,
    Static = 1
}
