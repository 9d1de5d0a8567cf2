/// <summary>
/// One cross-promotion entry of the in-game menu's list.
/// </summary>
[System.Serializable]
public class JSON_CrossPromo {
}
