namespace Ixberex
{
    /// <summary>
    /// 层级定义器 - 要和Unity Tag一致
    /// </summary>
    public class LayerDefine
    {
        /// <summary>
        /// These must match the layer indices in the Unity project settings. Use them as 1 &lt;&lt;
        /// value for layer masks. 5 is Unity's built-in UI layer.
        /// </summary>
        public const int LAYER_UI = 5;                  //UI层
        public const int LAYER_FLOOR = 8;           //场景
        public const int LAYER_AVATAR_SHOW = 9;     //捏脸角色层       
        public const int LAYER_HIDE_UI = 10;      //隐藏的UI层 用于实现一些效果    
        public const int LAYER_NPC = 11;     //NPC层 
        public const int LAYER_PLAYER = 12;     //玩家层 
        public const int LAYER_AR = 20;     //摄像机合成层 
    }
}
