using UnityEngine;

public class SkinManager : MonoBehaviour
{
    public Sprite [] skins = new Sprite[7];

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
