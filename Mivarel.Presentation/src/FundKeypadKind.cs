namespace Mivarel.Presentation;

/// <summary>
/// Kind of keypad (键盘宝) candidate. The numeric order is the list order of the keypad index.
/// </summary>
public enum FundKeypadKind
{
    Index,
    Listed,
    Fund,
    Company,
    Manager,
    OtherFund,
    MoneyFund
}
