// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt: holds a plain int, nothing obscured.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        int value;
        public static implicit operator int(ObscuredInt o) { return o.value; }
        public static implicit operator ObscuredInt(int v) { return new ObscuredInt { value = v }; }
        public override string ToString() { return value.ToString(); }
    }
}
