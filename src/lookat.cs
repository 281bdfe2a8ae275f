/*
 * Keeps a camera aimed at a target point, frames the hex board to the screen height, shakes on
 * demand and runs a slow-motion zoom toward a point and back. UpdateLookAt receives each tweened
 * target value, and Update turns the camera toward the current one every frame. SlowMoZoom tweens
 * the target and position inward, and its move's oncomplete calls ZoomComplete. ZoomComplete
 * tweens both back to the saved values, then calls SetZooming(false). A SetBoardRadius call made
 * during the zoom is stored and applied from SetZooming once zooming ends.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class lookat : MonoBehaviour{
    public Vector3 lookAtPosition;
    public Vector3 topPosition;
    public Vector3 bottomPosition;
    public float zoomInTime;
    public float zoomOutTime;
    private float _percent;
    private int _radius = 3;
    public float shakey = .035f;
    private Vector3 _shakeVector;
    private bool _zooming =false;
    private Vector3 _lastPosition;
    private Vector3 _oldLookAt;
    private bool _resize =false;
    public int u;
    public int v;
    
    public lookat(){
            // Built from shakey's initializer value, because the constructor runs before Unity
            // applies serialized inspector values.
            _shakeVector = new Vector3 ( shakey, shakey, shakey );
    }
    
    public virtual void Start (){
    }
    
    public virtual void Update (){
            // Vector3.forward is the up hint, so world +z appears as the top of the screen.
            transform.LookAt ( lookAtPosition, Vector3.forward );
    }
    
    public virtual void SetBoardRadius ( int radius  ){
            // Reframing mid-zoom would fight the zoom tweens, so the radius is only recorded here.
            if ( _zooming ) {
                    _radius = radius;
                    _resize = true;
            }
            else {
                    lookAtPosition = HexMap.HexToPoint(new Hex(u, v));

                    // Centers the camera over the target in x and z while keeping its current
                    // height.
                    var camPosition = transform.position;
                    camPosition.x = lookAtPosition.x;
                    transform.position = camPosition;
                    camPosition = transform.position;
                    camPosition.z = lookAtPosition.z;
                    transform.position = camPosition;

                    // Points two hexes past the board edge on each side of the v axis give the
                    // framing a margin.
                    var scootchTop = HexMap.HexToPoint( new Hex( 0, -radius - 2 ) );
                    var scootchBottom = HexMap.HexToPoint( new Hex( 0, radius + 2 ) );

                    var onScreenTop = camera.WorldToScreenPoint( scootchTop );
                    var onScreenBottom = camera.WorldToScreenPoint( scootchBottom );

                    var pixelscreen = Vector3.Distance( onScreenTop, onScreenBottom );
                    var targetscreen =  camera.pixelHeight - 40;
                    // For example, a span of 800 pixels on a 640-pixel screen gives a target of
                    // 600 and a ratio of about 1.33, so the camera height becomes 1.33 times the
                    // current distance.
                    var ratio =  pixelscreen / targetscreen;

                    var lookDistance = Vector3.Distance( lookAtPosition, transform.position );
                    var newCam = transform.position;
                    newCam.y = ratio * lookDistance;
                    
                    iTween.MoveTo( gameObject, newCam, 2 );
                    
                    // Set at once, even though the move takes 2 seconds.
                    _radius = radius;

            }
    }
    
    public virtual void ScreenShake(float amount ){
            iTween.ShakePosition ( gameObject, amount * _shakeVector, .4F * Game.gameSpeed );
    }
    
    public virtual void SlowMoZoom ( Vector3 centroid ){

            // A zoom already running ignores new requests.
            if ( _zooming ) {
                    return;
            }

            _zooming = true;
            // Flattens the centroid so the camera looks at the ground plane.
            centroid.y = 0;
            // Saved here so ZoomComplete can tween back to it.
            _oldLookAt = lookAtPosition;

            _lastPosition = transform.position;

            var zoomPosition = _lastPosition;
            zoomPosition.y = 2.5F;

            Time.timeScale = .2F;

            SfxManager.instance.PlaySound( "SlowMo" , centroid );
            iTween.ValueTo( gameObject, 
                            new Hash { { "from", lookAtPosition }, 
                                    { "to", centroid }, 
                                    { "time", zoomInTime }, 
                                    { "easetype", "easeOutCirc" },
                                    { "onupdate", "UpdateLookAt" } } );
            iTween.MoveTo( gameObject, 
                            new Hash { { "position", zoomPosition }, 
                                    { "time", zoomInTime },  
                                    { "easetype", "easeOutCirc" }, 
                                    { "oncomplete" , "ZoomComplete" } } );
            return;
    }
    
    public virtual void ZoomComplete (){
            // Restores the time scale that SlowMoZoom dropped to 0.2.
            Time.timeScale = Game.gameSpeed;

            var currentLookAt = lookAtPosition;
            iTween.ValueTo( gameObject, 
                            new Hash { { "from", currentLookAt }, 
                                         { "to", _oldLookAt }, 
                                         { "time", zoomOutTime }, 
                                         { "easetype", "easeOutElastic" }, 
                                         { "onupdate", "UpdateLookAt" } } );
            
            // Passes false to SetZooming on arrival, which ends the zoom.
            iTween.MoveTo( gameObject, 
                            new Hash { { "position", _lastPosition }, 
                                    { "oncomplete", "SetZooming" }, 
                                    { "time", zoomOutTime }, 
                                    { "easetype", "easeOutElastic" }, 
                                    { "oncompleteparams", false } } );
            return;
    }
    
    public virtual void SetZooming ( bool value  ){
            _zooming = value;

            // Applies any radius that arrived during the zoom.
            if ( !_zooming && _resize ) {
                    SetBoardRadius( _radius );
                    _resize = false;
            }
    }
    
    public virtual void UpdateLookAt ( Vector3 lookAt  ){
            lookAtPosition = lookAt;
    }

    public virtual void OnDrawGizmos(){
        Gizmos.DrawLine( transform.position, lookAtPosition );
    }
}
