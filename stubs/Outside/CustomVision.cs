// Stand-in for the Custom Vision training and prediction clients: no service here, so an image matches no tag.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Prediction.Models;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Training.Models;

namespace Microsoft.Azure.CognitiveServices.Vision.CustomVision.Training
{
    public class CustomVisionTrainingClient
    {
        public string ApiKey { get; set; }
        public string Endpoint { get; set; }

        public Project GetProject(Guid projectId)
        {
            // No request is made, and the project holds only the given id, whereas the real client
            // fetches the project from the service and fails for an unknown id.
            return new Project { Id = projectId };
        }
    }
}

namespace Microsoft.Azure.CognitiveServices.Vision.CustomVision.Training.Models
{
    public class Project
    {
        public Guid Id { get; set; }
    }
}

namespace Microsoft.Azure.CognitiveServices.Vision.CustomVision.Prediction
{
    public class CustomVisionPredictionClient
    {
        public string ApiKey { get; set; }
        public string Endpoint { get; set; }

        public ImagePrediction ClassifyImage(Guid projectId, string publishedName, Stream imageData)
        {
            return new ImagePrediction();
        }
    }
}

namespace Microsoft.Azure.CognitiveServices.Vision.CustomVision.Prediction.Models
{
    public class ImagePrediction
    {
        public IList<PredictionModel> Predictions { get; } = new List<PredictionModel>();
    }

    public class PredictionModel
    {
        public double Probability { get; }
        public string TagName { get; }
    }
}
