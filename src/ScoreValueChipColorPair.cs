/*
 * Serializable key/value pair that links an int score value to a chip color so it can be edited in
 * the inspector.
 */
using UnityEngine;

[System.Serializable]
public class ScoreValueChipColorPair : SerializableKeyValuePair<int, ChipLayout.E_CHIP_COLOR> {}
