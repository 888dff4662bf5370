/// <summary>
/// Kept across scene loads; finds the new scene's references again when a scene loads.
/// </summary>
public interface IRefreshOnSceneLoad
{
    void RefreshSceneReferences();
}
