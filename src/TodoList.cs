using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main-screen button that opens the to-do list layer.
/// </summary>
public class TodoList : MonoBehaviour
{
    public Image img;

    void Awake()
    {
    }

    public void Init()
    {
        // Starts fully transparent, like the other main-screen elements.
        img.color = new Color(1, 1, 1, 0);
    }

    public void UseTodoListLayer()
    {
        Singleton<LayerManager>.Instance.UseLayer(LayerType.TODO_LIST, new DataStruct(strTitle:string.Empty, strMessage:string.Empty));
    }
}
