namespace IxraRel.WI.Ribbon
{
    // implement this interface to control the IsChecked property manually
    public interface IRbButtonSink
    {
        /// <summary>
        /// Split buttons return an empty string; toggle buttons return their macro's SmallImageStr.
        /// </summary>
        string getMacro();
        void setChecked(bool fcheck);
    }
}
