    /// <summary>
    /// 武器类型
    /// </summary>
    public enum EquipWuqiTypeEnum:int
    {
        /// <summary>
        /// bmp5
        /// </summary>
        v_bmp5=0,

        /// <summary>
        /// bgalil
        /// </summary>
        v_bgalil=1,
        /// <summary>
        /// k1ases
        /// </summary>
        v_k1ases=2,
        /// <summary>
        /// 金色的ak47
        /// </summary>
        v_ak47gold=3,
        /// <summary>
        /// 湯普_c5
        /// </summary>
        v_thompson=4,
        /// <summary>
        /// m4a1ep
        /// </summary>
        v_m4a1ep=5,
        /// <summary>
        /// 灰黑色 ak
        /// </summary>
        v_ak47hql=6,
        /// <summary>
        /// v_hk23
        /// </summary>
        v_hk23=7,
        /// <summary>
        /// pkm
        /// </summary>
        v_pkm=8,
        /// <summary>
        /// m249
        /// </summary>
        v_m249=9,
        /// <summary>
        /// m60g
        /// </summary>
        v_m60g=10,
        /// <summary>
        /// mg36g
        /// </summary>
        v_mg36g=11,
        /// <summary>
        /// m134
        /// </summary>
        v_m134=12,
        /// <summary>
        /// prkpl
        /// </summary>
        v_prkpl=13,

    }
