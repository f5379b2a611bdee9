/*
 * Moves this close button to a fixed local offset and destroys its own GameObject when clicked.
 */
using UnityEngine;

public class CloseXButtonViewcontroller : MonoBehaviour
{
    public void SetPosition(Transform parent)
    {
        transform.localPosition = new Vector3(500, 0, 0);
        transform.localScale = new Vector3 (1, 1, 1);
    }

    public void onClickDestroy()
    {
        Destroy(gameObject);
    }
}
