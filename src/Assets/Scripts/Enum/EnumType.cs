namespace Assets.Scripts.Enum
{
    public enum ControlType
    {
        A,// Accelerometer
        B, // Touch
        C, // Slider ( not used anymore )
        D, // Swipe
        E, // NosButton
        F  // GTTouch
    }

    public enum CurrencyType
    {
        Coin,
        Diamond
    }

    public enum FailType
    {
        Stuck,
        Fuel,
        Exploded,
        TimeisUp,
        FellDown
    }

    public enum GameElement
    {
        None,
        PauseScreen,
        RateUsPanel,
        SuccessScreen,
        LoadingScreen,
        FailScreen,
        SettingsScreen,
        Back, // Fired when back button is pressed; the current screen handles the close operation.
        LevelScreen,
        GarageScreen,
        HudScreen,
        SelectControlScreen,
        AlertPanel,
        ConfirmPanel,
        ExtraSettingsScreen,
        AdPanel,
        ContinuePanel,
        ProfileScreen,
        MessagesScreen,
        IapScreen,
        RewardPanel,
        WatchAdPanel,
        FillTankPanel,
        PurchasePanel,
        PhotoScreen,
        DailyRewardScreen,
        StoreScreen
    }

    public enum GameState
    {
        NotStarted,
        Ready,
        Playing,
        Pause,
        Completed
    }

    public enum PanelName
    {
        RewardInfo, // Watch ad for reward
        NoConnectionWarning, // There is no internet connection.
        TryLaterWarning, // Network error occured please try later.
        QuitAppInfo, // Are you sure you want to quit the application?
        UpgradeAdvice, // Try vehicle upgrades to dominate. Are you up to challenge?
        PurchaseCarAdvice, // Get unlimited checkpoints above Mr. Nobody. Purchase this car!
        WatchVideo, // Watch a video. You will gain a free fuel.
        BuyFuel, // Buy for [amount] gTr$ to fill up the fuel tank.
        InHouseAd,
        Continue,
        GameOver,
        RateUs,
        PurchaseCar,
        PurchaseUpgrade,
        IdentifyQuality
    }

    public enum ProductType
    {
        Paint,
        Car,
        Checkpoint,
        Upgrade,
        Vinyl,
    }

    public enum RewardType
    {
        Coin,
        Checkpoint,
    }

    public enum SceneLayer
    {
        Background,
        Middle,
        Foreground
    }

    public enum TrackingCategory
    {
        Level,
        Ad,
        Settings
    }

    public enum UpgradeType
    {
        Engine, // Power
        Brakes,
        Tires,
        FuelTank
    }
}
