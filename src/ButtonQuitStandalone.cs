using UnityEngine;

/// <summary>
/// Определяет нажатие на кнопку "Выход" для PC версии игры
/// </summary>
public class ButtonQuitStandalone : MonoBehaviour {
    /// <summary>
    /// Start runs only once, so reactivating the button later leaves it visible.
    /// </summary>
    void Start()
    {//При запуске устанавливает кнопку в состояние не активной
        gameObject.SetActive(false);//Установить кнопку в состояние не активной
    }
    /// <summary>
    /// Действие при нажатии кнопки
    /// </summary>
    public void QuitPressed()
    {
        // Has no effect when playing inside the Unity Editor.
        Application.Quit();
    }
}
