namespace galnovex{internal                              class                               zrytq :                                 wvnxt{public
zrytq(aegoi context ,wvnxt parent,dhicd settings):base(context,    settings,parent,    zfcqq.mridd){}}}
