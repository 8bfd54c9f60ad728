/// <summary>
/// Requires of implementers one parameterless method, Inicio, which returns nothing.
/// </summary>
public interface Noda3Pantalla
{
    void Inicio();
}
