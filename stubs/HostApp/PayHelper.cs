// Stand-in for the host app's payment service. Nothing is ever paid: no purchase is made here and
// onPayCallback fires only when a test raises it itself.
using UnityEngine;

public class PayHelper
{
    public delegate void PayDelegate(bool isPayOk);

    public static readonly PayHelper Instance = new PayHelper();

    public PayDelegate onPayCallback;

    public GameObject parentObj { get; private set; }

    public void SetParentObj(GameObject parent)
    {
        parentObj = parent;
    }
}
