/*
 * Writing Text sets the same string, with LengthMax 30, on every label in txts. Reading it returns
 * the first label's text, so txts must not be empty.
 */
using UnityEngine;

public class SUIItemHelp : MonoBehaviour
{
    public Label2D[] txts;
	
    //#################### PROPERTYS ####################
	
    public string Text
    {
        get { return txts[0].Text; }
        set {
            foreach(Label2D l in txts) {
                l.LengthMax = 30;
                l.Text = value;
            }
        }
    }
}
