/*
 * Three small enums: a horizontal side, a vertical side, and a TALK or THINK kind.
 */
using UnityEngine;
using UnityEngine.UI;

public enum UITPPlaceH
{
    LEFT,
    RIGHT,
}

public enum UITPPlaceV
{
    TOP,
    BOTTON,
}

public enum UITPTYPE
{
    TALK,
    THINK
}
