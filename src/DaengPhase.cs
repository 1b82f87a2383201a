/*
 * Lists the phases that a Daeng unit moves through, from waiting to clear.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Spine.Unity;

public enum DaengPhase
{
    Waiting,
    Move,
    Battle,
    Dead,
    Reset,
    Cloud,
    Clear
}
