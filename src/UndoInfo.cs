/// <summary>
/// One entry of Pattern.m_Undos: either a marker that separates user actions, or a piece and
/// what it held before the change.
/// </summary>
public class UndoInfo
{
    public bool m_Marker;
    public int m_PieceID;
    public Piece.PieceState m_State;
    public JalvirioColor m_ActualColor;
    public int m_MaterialSlot;
}
