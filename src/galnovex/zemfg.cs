namespace galnovex
{
    /// <summary>
    /// Record writer: serializes a message of one content type into records; the second entry
    /// point also takes the record version to write.
    /// </summary>
    interface zemfg
    {
        enxxq<xolgv> ukuju(twqcv<byte> contentData, idujr recordContentType, rhmoy<qphye> securityData, tfblb writeRecordCounter);
        enxxq<xolgv> oclrb(twqcv<byte> contentData, idujr recordContentType, wiwjy version, rhmoy<qphye> securityData, tfblb writeRecordCounter);
    }
}
