/*
 * Shows an integer on up to six Image slots, rightmost digit first, using one sprite per digit and
 * a separate sprite for the minus sign. Start must run before setNumber, because it builds the
 * slot array from the inspector fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDDigital : MonoBehaviour
{
    public Image imgNumero, imgDezena, imgCentena, imgMilhar, imgDezenaMilhar, imgNegativo;
    private Image[] digitals;
    public Sprite[] numbers;
    public Sprite negative;

    // Use this for initialization
    private void Start()
    {
        // Index 0 is the units slot, and higher indices hold more significant positions.
        digitals = new Image[6];
        digitals[0] = imgNumero;
        digitals[1] = imgDezena;
        digitals[2] = imgCentena;
        digitals[3] = imgMilhar;
        digitals[4] = imgDezenaMilhar;
        digitals[5] = imgNegativo;
    }

    public void setNumber(int number)
    {
        // The decimal string is read from its last character backwards, so slot i gets the i-th
        // character from the right, and slots past the string's length are hidden. For example,
        // -42 gives "-42", so slot 0 shows 2, slot 1 shows 4 and slot 2 shows the minus.
        string num = string.Empty + number;
        int length = num.Length;

        for (int i = 0; i < 6; i++)
        {
            if (i < length)
            {
                string n = num[length - 1 - i] + string.Empty;

                digitals[i].enabled = true;
                if (n == "-")
                {
                    digitals[i].sprite = negative;
                }
                else
                {
                    int x = int.Parse(n);
                    digitals[i].sprite = numbers[x];
                }
                digitals[i].SetNativeSize();
            }
            else
            {
                digitals[i].enabled = false;
            }
        }

        // Zero and positive values below 100 are left-padded with zeros to three digits, so 0
        // shows as 000, 7 as 007 and 42 as 042. Negative values get no padding.
        if (number == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                digitals[i].enabled = true;
                digitals[i].sprite = numbers[0];
                digitals[i].SetNativeSize();
            }
        }

        if (number < 10 && number > 0)
        {
            for (int i = 1; i < 3; i++)
            {
                digitals[i].enabled = true;
                digitals[i].sprite = numbers[0];
                digitals[i].SetNativeSize();
            }
        }

        if (number < 100 && number > 0)
        {
            for (int i = 2; i < 3; i++)
            {
                digitals[i].enabled = true;
                digitals[i].sprite = numbers[0];
                digitals[i].SetNativeSize();
            }
        }
    }
}
