/*
 * Holds one selectable color scheme, made of a name, two colors and a mark type; GetColor builds a
 * new two-element array on every call.
 */
using UnityEngine;

public class FieldColorSet : MonoBehaviour
{
    public string   itsName;

    public Color    itsColor1 = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    public Color    itsColor2 = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    public int      itsMarkType;


    public string       GetName()       => itsName;
    public Color[]      GetColor()      => new Color[]{itsColor1, itsColor2};
    public int          GetMarkType()   => itsMarkType;
}
