/*
 * Serializable pair of a multi-line speech text and its background colour.
 */
using UnityEngine;

[System.Serializable]
public class EndingSpeech
{
    [TextArea] public string text;
    public Color backgroundColor;
}
