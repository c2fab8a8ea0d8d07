namespace BLL
{
    // Created by ServerApp.Main; nothing calls a member of it yet.
    public class PassManagementBLL
    {
    }
}
