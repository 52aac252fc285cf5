/*
 * Holds one validated public-key algorithm entry: a name, a supported algorithm class, a tag and
 * an AsymmetricKeyAlgorithmId. All of these are set in the constructor, and only private setters
 * exist, so an instance does not change afterwards.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal class orcbc
    {
        [twiit]
        private wbllm _algorithmTag;
        private string _name;
        private xgmua _class;
        private xgmua _classFixed;
        private AsymmetricKeyAlgorithmId _asymmetricKeyAlgorithmId;

        public orcbc(
            string name, 
            xgmua supportedPublicKeyAlgorithmClass,
            wbllm algorithmTag,
            AsymmetricKeyAlgorithmId asymmetricKeyAlgorithmId)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("name");

            // When no class is given (the default xgmua value), the tag must be one of the two
            // values IsDefaultType accepts; otherwise any tag is allowed.
            if ((supportedPublicKeyAlgorithmClass == default(xgmua)) 
                && !IsDefaultType(algorithmTag))
                throw new ArgumentException("algorithmTag");

            // Enum.IsDefined rejects any value that is not a named member, such as an out-of-range
            // integer cast to the enum.
            if (!Enum.IsDefined(typeof(AsymmetricKeyAlgorithmId), asymmetricKeyAlgorithmId))    
                throw new ArgumentException("asymmetricKeyAlgorithmId");

            this.Name = name;
            this.Class = supportedPublicKeyAlgorithmClass;
            this._algorithmTag = algorithmTag;
            this.AsymmetricKeyAlgorithmId = asymmetricKeyAlgorithmId;
            // ClassFixed is derived from the constructor argument by wrbws.vihsi rather than
            // passed in, and it is never recomputed later.
            this.ClassFixed = wrbws.vihsi(supportedPublicKeyAlgorithmClass);
        }

        private static bool IsDefaultType(wbllm algorithmTag)
        {
            return algorithmTag.Equals(wbllm.iegpp) || algorithmTag.Equals(wbllm.vezwq);
        }

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public xgmua Class
        {
            get { return _class; }
            private set { _class = value; }
        }

        public xgmua ClassFixed
        {
            get { return _classFixed; }
            private set { _classFixed = value; }
        }

        public wbllm AlgorithmTag
        {
            get { return _algorithmTag; }
        }

        public AsymmetricKeyAlgorithmId AsymmetricKeyAlgorithmId
        {
            get { return _asymmetricKeyAlgorithmId; }
            private set { _asymmetricKeyAlgorithmId = value; }
        }

        public override string ToString()
        {
            return vsbil.yaxws("Name: {0}", Name);
        }
    }
}
