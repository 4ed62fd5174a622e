/*
 * Two empty classes; only their type carries meaning.
 */
namespace IISFtpManager.Model
{
    public class FocusSqlSelectorGridRow
    {
    }

    public class FocusConfigurationGridRow
    {
    }
}
