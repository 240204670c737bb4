namespace GarroRex.VisualizzaDematServiceReference
{
    // Added: the event delegate of the generated proxy, which its file lacks.
    public delegate void visualizzaPrescrittoCompletedEventHandler(object sender, visualizzaPrescrittoCompletedEventArgs e);
}
