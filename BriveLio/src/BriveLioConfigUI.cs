namespace BriveLio
{
    /// <summary>
    /// A configuration window that can show an error addressed to its dashboard.
    /// </summary>
    public interface BriveLioConfigUI
    {
        int DashboardID { get; }

        void ShowError(string content);
    }
}
