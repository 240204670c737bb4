namespace IMVC_Doctor
{
    //
    // Interfaccia per la parte di controllo
    //
    public interface IControl_Doctor
    {
        // Metodo per assegnare la view
        void set_view(IView_Doctor view);
    }
}
