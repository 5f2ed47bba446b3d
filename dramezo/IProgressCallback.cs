namespace dramezo
{
    /// <summary>What a long job reports its progress to, and asks whether the user cancelled.</summary>
    public interface IProgressCallback
    {
        void Begin(int minimum, int maximum);
        void SetText(string text);
        void StepTo(int value);
        bool IsAborting { get; }
        void End();
    }
}
