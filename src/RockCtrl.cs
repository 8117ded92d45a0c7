/// <summary>
/// A rock is gathered as a tree is: hit, it drops its item when its hits run out.
/// </summary>
public class RockCtrl : TreeCtrl {
}
