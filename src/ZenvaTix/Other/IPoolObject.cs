namespace ZenvaTix.Other
{
    public interface IPoolObject
    {
        PoolManager PoolManager { get; }
        int ItemIndex { get; }

        /// <summary>
        /// Records the owning pool and this object's index within it.
        /// </summary>
        void SetSource(PoolManager poolManager, int index);

        void Vanish();
    }
}
