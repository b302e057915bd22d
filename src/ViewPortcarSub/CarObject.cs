using UnityEngine;

namespace ViewPortcarSub
{
    /// <summary>
    /// It builds a root node with a tilt, then a spinning node, then the car model loaded only
    /// while visible.
    /// </summary>
    public class CarObject
    {
        public bool isLock = false;

        protected bool m_IsVisible;

        //개별 아이템의 get/set 할 수 있는 변수는 캡슐화.
        protected CarDynamicData m_CarData;

        //변수를 모두 접근금지 getter 프로퍼티 로! 캡슐화하여 안전을 꾀하자.
        public GameObject rootNode { get { return m_RootNode; } }
        //아이템의 껍데기. 
        GameObject m_RootNode;
        GameObject m_RotationNode;

        //아이템의 부모를 지정해준다. 
        protected Transform m_Parents;

        //활성화 상태 프리팹을 인스턴시에이트한 엄마.
        GameObject m_CarRenderObject;

        #region getter

        /// <summary>
        /// UserCarDynamicData 를 getter
        /// </summary>
        public CarDynamicData carData { get { return m_CarData; } }

        /// <summary>
        /// UserCarDynamicData의 carName 프롭을 getter
        /// </summary>
        public string carName { get { return m_CarData.carName; } }

        #endregion getter

        #region public method
        /// <summary>
        /// 초기화 메서드. 모든 조작 변수는 여기서 초기화 시킨다.
        /// </summary>
        public void  Create(Transform Parents, CarDynamicData carData)
        {
            m_Parents = Parents;
            m_CarData = carData;

            //오브젝트의 부모 노드를 설정해 준다.
            m_RootNode = new GameObject("ViewPortCar CarObject RootNode");
            var myTransform = m_RootNode.transform;
            myTransform.parent = m_Parents;
            myTransform.localScale = Vector3.one;
            myTransform.localPosition = new Vector3(0f, 0f, 0f);
            // The root is tilted 14 degrees and turned 180 degrees to face the camera.
            myTransform.localRotation = Quaternion.Euler(new Vector3(14f, 180f, 0f));

            m_RotationNode = new GameObject();
            m_RotationNode.name = "RotationNode";

            // The spin is 60 degrees per second, so one full turn takes 6 seconds.
            RotationCar component = m_RotationNode.AddComponent<RotationCar>();
            component.rotation = 60.0f;
            Transform rotationTransform = m_RotationNode.transform;
            rotationTransform.parent = myTransform;
            // The 220 scale makes the model large enough for the UI camera's pixel units.
            rotationTransform.localScale = new Vector3(220, 220, 220);
            rotationTransform.localPosition = new Vector3(0, -20, 0);
            rotationTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

            // The root starts hidden and Visible(true) shows it.
            NGUITools.SetActive(m_RootNode, false);
        }

        /// <summary>
        /// 켰다 껐다 하는 메서드.
        /// </summary>
        /// <param name="visible">참이면 켬. 거짓이면 끔</param>
        public void Visible(bool visible)
        {
            m_IsVisible = visible;

            NGUITools.SetActive(m_RootNode, m_IsVisible);

            if (m_IsVisible)
            {
                _MakeRenderObject();
            } else
            {
                //Visible된 자동차 연출씩을 오프시 비주얼라이즈 해제함.
                _ReleaseRenderObject();
            }
        }


        public void InitPosition()
        {
            // Vector3 is a struct, so the whole position is assigned back to the node.
            m_RootNode.transform.localPosition = new Vector3(0f, 0f, 0.5f);
        }

        /// <summary>
        /// 차종 교체시 유저셀렉티드 다이나믹 데이터를 clone해서 얻어오는 상황이 있는데
        /// 프로퍼티 변경후 Visible하는 과정에서 갱신 안되는 값들이 있어,
        /// 데이터 변경의 경우 강제 릴드하는 루틴 추가.
        /// </summary>
        public void RebuildModel()
        {
            if (m_IsVisible == true)
            {
                _ReleaseRenderObject();
                // The model is rebuilt only while visible; a hidden object picks up the new data
                // on the next Visible(true).
                _MakeRenderObject();
            }
        }

        #endregion public method

        private string _MakeCarPrefabFullPath(string carName, CRSystem.eCarClassType classType)
        {
            string path;
            string name;

            if (carName == "Phantom")
            {
                if (Player.instance.itemPresetUsingFlags == (uint)eItem.PumpkinHead)
                {
                    path = "AssetBundle/Car/" + carName + "_Pumpkin/";
                    name = "Player_" + carName + "_Pumpkin_" + classType.ToString();
                }
                else
                {
                    path = "AssetBundle/Car/" + carName + "/";
                    name = "Player_" + carName + "_" + classType.ToString();
                }
            }
            else
            {
                path = "AssetBundle/Car/" + carName + "/";
                name = "Player_" + carName + "_" + classType.ToString();
            }


            string fullPath = path + name;
            return fullPath;
        }

        /// <summary>
        /// 이친구가 활성화 될때 렌더 오브젝트를 만들어 주어야 할 때 호출.
        /// </summary>
        void _MakeRenderObject()
        {
            // At most one model exists at a time; a second Make call keeps the current one.
            if (m_CarRenderObject != null)
            {
                return;
            }

            string nameString = string.Format("Player_{0}_{1}", m_CarData.carName, carData.userCarClassType.ToString());
            GameObject assetObject = AssetBundleManager.instance.GetResourceGameObject(m_CarData.carName, nameString);
            // The component is added to the loaded asset itself, only if it is missing,
            // before instantiating.
            if (assetObject.GetComponent("EffectManager") == null)
                assetObject.AddComponent("EffectManager");
            m_CarRenderObject = Object.Instantiate(assetObject) as GameObject;

            Transform carRenderTransform = m_CarRenderObject.transform;
            carRenderTransform.parent = m_RotationNode.transform;
            carRenderTransform.localPosition = new Vector3(0f, 0f, 0.5f);
            carRenderTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            carRenderTransform.localRotation = Quaternion.identity;

            // The layer is set on every child so that the UI camera draws the whole car.
            CRSystem.SetLayerRecursively(m_CarRenderObject, "UI");

            // 로봇 레이싱 등에서 생성된 자동차는 CarDataLinker 컴포넌트를 이용하여 
            // 샤프니스, 탈착가능아이템 등을 무시한다.
            if (m_CarData.isRobot == true)
            {
                CarDataLinker[] linkers = m_CarRenderObject.GetComponentsInChildren<CarDataLinker>();
                if (linkers != null && linkers.Length > 0)
                {
                    foreach (CarDataLinker link in linkers)
                    {
                        if (link.isAddedRobot == true)
                        {
                            NGUITools.SetActive(link.gameObject, false);
                        }
                    }
                }
            }


            if (Glocalization.instance.spec.isBossMode == true)
            {
                CheckBossLock();
            }
        }

        void CheckBossLock()
        {
            // In boss mode a car whose mission is not complete gets material 1 and is marked
            // locked; if no material changer exists it stays unlocked.
            if (m_CarData.IsComplateMission == false)
            {
                // 모델에 레드마스터를 입힌다
                ChangeTextureMaterial texMat = m_CarRenderObject.GetComponentInChildren<ChangeTextureMaterial>();
                if (texMat == null)
                    return;

                texMat.SetMaterial(1);
                isLock = true;
            }
        }

        void _ReleaseRenderObject()
        {
            if (m_CarRenderObject == null)
            {
                return;
            }

            // DestroyImmediate removes the model at once, so a Make call straight after builds a
            // new one in the same frame.
            Object.DestroyImmediate(m_CarRenderObject);
            m_CarRenderObject = null;
        }

        public void Release()
        {
            _ReleaseRenderObject();

            m_CarData = null;

            if (m_RootNode)
            {
                Object.DestroyObject(m_RootNode);
            }

            m_RotationNode = null;
            m_Parents = null;
            m_CarRenderObject = null;
        }
    }
}
