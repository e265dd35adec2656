namespace Assets.Scripts.Service.Social
{
    public class FacebookService : ISocialService
    {
        public bool Connected { get; set; }
    }
    
    
}
