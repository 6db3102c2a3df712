namespace Ixberex
{
    /// <summary>
    /// Holds the gameplay's resource loader.
    /// </summary>
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {
        private readonly ResLoader m_ResLoader = new ResLoader();

        public ResLoader ResLoader
        {
            get { return m_ResLoader; }
        }
    }
}
