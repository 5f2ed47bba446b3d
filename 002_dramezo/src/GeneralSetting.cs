namespace dramezo.setting
{
    /// <summary>Aliased by libesedb as GenSetting, which reads none of its members.</summary>
    public class GeneralSetting
    {
    }
}
