/*
 * On start, shows one randomly chosen opponent sprite at its native size in the target Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpponentSelect : MonoBehaviour
{
    public Sprite[] selectedOpponent;
    public Image lastSprite;

    private void Start()
    {
        lastSprite.sprite = selectedOpponent[Random.Range(0, selectedOpponent.Length)];
        lastSprite.SetNativeSize();
    }
}
