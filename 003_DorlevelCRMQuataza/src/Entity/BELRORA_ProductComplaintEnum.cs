using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_ProductComplaintEnum : byte
    {
        #region "NDB VALUES"
        [NDBValue((byte)1)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAMeasureProblem)]
        BELRORAMeasureProblem = 1,
        [NDBValue((byte)2)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORACrustation)]
        BELRORACrustation = 2,
        [NDBValue((byte)3)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORADownfall)]
        BELRORADownfall = 3,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAWanning)]
        [NDBValue((byte)4)]
        BELRORAWanning = 4,
        [NDBValue((byte)5)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAShading)]
        BELRORAShading = 5,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAMarble)]
        [NDBValue((byte)6)]
        BELRORAMarble = 6,
        [NDBValue((byte)7)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORADustExtraction)]
        BELRORADustExtraction = 7,
        [NDBValue((byte)8)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORASmell)]
        BELRORASmell = 8,
        [NDBValue((byte)9)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAChalking)]
        BELRORAChalking = 9,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORASticking)]
        [NDBValue((byte)10)]
        BELRORASticking = 10,
        [NDBValue((byte)11)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAUprising)]
        BELRORAUprising = 11,
        [NDBValue((byte)12)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORACoverage)]
        BELRORACoverage = 12,
        [NDBValue((byte)13)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORATexture)]
        BELRORATexture = 13,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAFastDrying)]
        [NDBValue((byte)14)]
        BELRORAFastDrying = 14,
        [NDBValue((byte)15)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORASlowDrying)]
        BELRORASlowDrying = 15,
        [NDBValue((byte)16)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORASpreading)]
        BELRORASpreading = 16,
        [NDBValue((byte)17)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORANotSpreading)]
        BELRORANotSpreading = 17,
        [NDBValue((byte)18)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAConsistencyProblem)]
        BELRORAConsistencyProblem = 18,
        [NDBValue((byte)19)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAGelation)]
        BELRORAGelation = 19,
        [NDBValue((byte)20)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAIntegrationTrace)]
        BELRORAIntegrationTrace = 20,
        [NDBValue((byte)21)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORARollSpatulaTrace)]
        BELRORARollSpatulaTrace = 21,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORACracking)]
        [NDBValue((byte)22)]
        BELRORACracking = 22,
        [NDBValue((byte)23)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAFreeze)]
        BELRORAFreeze = 23,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAGrainStructure)]
        [NDBValue((byte)24)]
        BELRORAGrainStructure = 24,
        [NDBValue((byte)25)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORALumpy)]
        BELRORALumpy = 25,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORACalcification)]
        [NDBValue((byte)26)]
        BELRORACalcification = 26,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAAppDifficulty)]
        [NDBValue((byte)27)]
        BELRORAAppDifficulty = 27,
        [NDBValue((byte)28)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAExfoliation)]
        BELRORAExfoliation = 28,
        [NDBValue((byte)29)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAWaterLeak)]
        BELRORAWaterLeak = 29,
        [NDBValue((byte)30)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAExcessiveFoam)]
        BELRORAExcessiveFoam = 30,
        [NDBValue((byte)31)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAColorCorruption)]
        BELRORAColorCorruption = 31,

        [NDBValue((byte)32)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAMixtureDifficulty)]
        BELRORAMixtureDifficulty = 32,
        [NDBValue((byte)33)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAMoldFormation)]
        BELRORAMoldFormation = 33,
        [NDBValue((byte)34)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAForeignMaterial)]
        BELRORAForeignMaterial = 34,
        [NDBValue((byte)35)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORAFaseSeperation)]
        BELRORAFaseSeperation = 35,
        [NDBValue((byte)36)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORALowResistance)]
        BELRORALowResistance = 36,
        [NDBValue((byte)37)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORANetSoftness)]
        BELRORANetSoftness = 37,
        [NDBValue((byte)38)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORANetAdhension)]
        BELRORANetAdhension = 38,

        [NDBValue((byte)39)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ProductComplaint_BELRORACeramicSlip)]
        BELRORACeramicSlip = 39,
        #endregion
    }
}
